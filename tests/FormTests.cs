/*
 * Drives the test window and the AddSink dialog through their controls, found by name. The tests
 * cover which mixers and codecs are listed, and that the config list follows the chosen codec.
 * They also check the button states through add, record, pause, resume, stop and remove, and what
 * makes AddSink enable Create or mark a bad entry. They check the filtering of port keys as well.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AudRecordCLI;
using AudRecordTestCLI;
using Xunit;

namespace AudRecord.Tests
{
    public class FormTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // With searchAllChildren true, nested controls are searched too. Single throws unless
            // the name matches exactly one control.
            return (T)form.Controls.Find(name, true).Single();
        }

        static string[] Items(ComboBox combo)
        {
            // GetItemText gives the text each item shows, not the object behind it.
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        [Fact]
        public void WindowListsEveryMixerAndCodecAndTheChosenCodecsConfigs()
        {
            using (AudRecordTestCLIForm form = new AudRecordTestCLIForm())
            {
                form.Show();
                AudRecordData data = new AudRecordData();
                Assert.Equal(new[] { "Stand-in mixer 1 (440 Hz tone)", "Stand-in mixer 2 (1000 Hz tone)" },
                    Items(Find<ComboBox>(form, "ComboMixer")));
                Assert.Equal(data.Codecs.Select(codec => codec.Name), Items(Find<ComboBox>(form, "ComboCodec")));
                Assert.Equal(2, data.Codecs.Count);
                ComboBox configs = Find<ComboBox>(form, "ComboConfig");
                Assert.Equal(data.GetCodecConfigs(0).Select(config => config.Name), Items(configs));

                // Choosing the second codec must refill ComboConfig with that codec's
                // configurations.
                Find<ComboBox>(form, "ComboCodec").SelectedIndex = 1;
                Assert.Equal(new[] { "PCM WAV 11025 Hz, mono, 8 bit", "PCM WAV 8000 Hz, stereo, 8 bit" }, Items(configs));
                // Selecting a configuration must not throw; nothing else is checked here.
                configs.SelectedIndex = 1;
            }
        }

        [Fact]
        public void ButtonsAddRecordPauseResumeStopAndRemove()
        {
            string path = RecordingTests.TempFile("form.wav");
            using (AudRecordTestCLIForm form = new AudRecordTestCLIForm())
            {
                form.Show();
                // the Create Target dialog is modal: a timer fills it in while it is open
                System.Windows.Forms.Timer typist = new System.Windows.Forms.Timer { Interval = 50 };
                typist.Tick += (sender, e) =>
                {
                    AddSink dialog = Application.OpenForms.OfType<AddSink>().FirstOrDefault(f => f.Visible);
                    if (dialog != null)
                    {
                        typist.Stop();
                        Find<TextBox>(dialog, "TextFilePath").Text = path;
                        Find<Button>(dialog, "ButtonCreate").PerformClick();
                    }
                };
                typist.Start();
                // This click returns only after the dialog's Create click closes it.
                Find<Button>(form, "ButtonAddSink").PerformClick();
                ListView targets = Find<ListView>(form, "ListViewTargets");
                Assert.Equal("File - " + path, targets.Items[0].Text);

                Button record = Find<Button>(form, "ButtonRecord"), pause = Find<Button>(form, "ButtonPause"),
                    stop = Find<Button>(form, "ButtonStop"), remove = Find<Button>(form, "ButtonRemoveSink");
                record.PerformClick();
                // While recording, Record is disabled and Pause and Stop are enabled.
                Assert.True(!record.Enabled && pause.Enabled && stop.Enabled);
                // Gives the file some audio, so the length check further down has data to measure.
                Thread.Sleep(200);
                pause.PerformClick();
                // The Pause button's caption swaps between pause and resume on each click.
                Assert.Equal("R&esume", pause.Text);
                pause.PerformClick();
                Assert.Equal("&Pause", pause.Text);
                stop.PerformClick();
                Assert.True(record.Enabled && !pause.Enabled);
                // Roughly 200 ms of recording plus the time taken by the clicks, allowed between
                // 0.15 and 1 second.
                Assert.InRange(Wav.Read(path).Seconds, 0.15, 1);

                // Remove acts on the selected list item, so one has to be selected first.
                targets.Items[0].Selected = true;
                remove.PerformClick();
                Assert.Empty(targets.Items);
            }
        }

        [Fact]
        public void AddSinkCreatesOnlyForExactlyOneGoodPathOrPort()
        {
            using (AddSink dialog = new AddSink())
            {
                dialog.Show();
                TextBox path = Find<TextBox>(dialog, "TextFilePath"), port = Find<TextBox>(dialog, "TextPortNumber");
                Button create = Find<Button>(dialog, "ButtonCreate");
                path.Text = "abc";
                // Create stays disabled while the path is "abc", and enabled for
                // "/tmp/target.wav". It is disabled again when both a path and a port are filled
                // in.
                Assert.False(create.Enabled);
                path.Text = "/tmp/target.wav";
                Assert.True(create.Enabled);
                port.Text = "1234";
                Assert.False(create.Enabled);
                path.Text = "";
                port.Text = "123";
                // The port box alone, holding "123", still leaves Create disabled.
                Assert.False(create.Enabled);

                Find<Button>(dialog, "ButtonRandomPort").PerformClick();
                // The random port lands between 1000 and 65534.
                Assert.InRange(uint.Parse(port.Text), 1000u, 65534u);
                port.Text = "4321";
                create.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // When a port is chosen, RealResult has that port and a null file.
                Assert.Equal(4321u, dialog.RealResult.port);
                Assert.Null(dialog.RealResult.file);

                port.Text = "";
                path.Text = "/tmp/target.wav";
                // The same dialog is shown again after Create has closed it, this time with a path
                // only.
                dialog.Show();
                create.PerformClick();
                Assert.Equal("/tmp/target.wav", dialog.RealResult.file);
                // When a file is chosen, RealResult has that file and port 0.
                Assert.Equal(0u, dialog.RealResult.port);
            }
        }

        // Under Mono no path that can be typed has invalid characters (only NUL and '/' are, and the
        // text box ends at NUL), so the bad entries here are a blank path, which the path methods refuse
        // as they refuse invalid characters, and a port out of the range of a number.
        [Fact]
        public void AddSinkMarksABadEntryAndStaysOpen()
        {
            using (AddSink dialog = new AddSink())
            {
                dialog.Show();
                TextBox path = Find<TextBox>(dialog, "TextFilePath"), port = Find<TextBox>(dialog, "TextPortNumber");
                Color back = port.BackColor;
                path.Text = "    ";
                Find<Button>(dialog, "ButtonCreate").PerformClick();
                Assert.True(dialog.Visible);
                Assert.Equal(new[] { Color.Red, Color.Yellow }, new[] { path.BackColor, path.ForeColor });
                path.Text = "";
                port.Text = "99999999999";
                Find<Button>(dialog, "ButtonCreate").PerformClick();
                Assert.True(dialog.Visible);
                Assert.Equal(new[] { Color.Red, Color.Yellow }, new[] { port.BackColor, port.ForeColor });
                port.Text = "9999";
                // Typing a new port brings back the box's first background color.
                Assert.Equal(back, port.BackColor);
            }
        }

        [Fact]
        public void OnlyDigitsReachThePortBox()
        {
            using (AddSink dialog = new AddSink())
            {
                // The key handler is private, so it is called through reflection with a null
                // sender.
                MethodInfo keyDown = typeof(AddSink).GetMethod("TextPortNumber_KeyDown",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (Keys key in new[] { Keys.A, Keys.D5, Keys.NumPad7, Keys.Back, Keys.OemMinus })
                {
                    KeyEventArgs e = new KeyEventArgs(key);
                    keyDown.Invoke(dialog, new object[] { null, e });
                    // Letters and the minus key are suppressed. Digits from either key row, and
                    // Backspace, get through.
                    Assert.Equal(key == Keys.A || key == Keys.OemMinus, e.SuppressKeyPress);
                }
            }
        }
    }
}
