/*
 * Main window that binds the mixer and codec lists from AudRecordData to combo boxes, turns a
 * config selection into a Recorder, registers the file or network targets chosen in the reused
 * AddSink dialog, and drives record, pause and stop. Each list item's Tag holds the target handle
 * the recorder returned, which is passed back when the item is removed. Record is enabled only
 * once a target, a config and a mixer are all present; after that the button states follow the
 * recording state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AudRecordCLI;

namespace AudRecordTestCLI {
    public partial class AudRecordTestCLIForm : Form {

        private AudRecordData recData;
        private AddSink       sinkDlg;

        public AudRecordTestCLIForm() {
            InitializeComponent();
            ComboCodec.SelectedIndex =
                ComboMixer.SelectedIndex =
                ComboConfig.SelectedIndex = -1;
            recData = new AudRecordData();
            // One dialog instance is reused for every Add Sink click and disposed when this form
            // closes.
            sinkDlg = new AddSink();
        }

        private void AudRecordTestCLIForm_FormClosing(object sender, FormClosingEventArgs e) {
            sinkDlg.Dispose();
        }

        /// <summary>
        /// Only ever enables Record; nothing here turns it off again.
        /// </summary>
        private void MaybeEnableRecordButton() {
            if (ListViewTargets.Items.Count > 0  &&
                ComboConfig.SelectedIndex != -1  &&
                ComboMixer.SelectedIndex != -1) {
                ButtonRecord.Enabled = true;
            }
        }

        private void AudRecordTestCLIForm_Load(object sender, EventArgs e) {
            ComboMixer.DisplayMember = ComboCodec.DisplayMember = "Name";
            ComboMixer.DataSource = recData.Mixers;
            ComboCodec.DataSource = recData.Codecs;
        }

        private void ComboCodec_SelectedIndexChanged(object sender, EventArgs e) {
            ComboBox combo = (ComboBox)sender;
            int index = combo.SelectedIndex;
            // A negative index means no codec is selected, so the config list is left as it is.
            if (index >= 0) {
                ComboConfig.DataSource = recData.GetCodecConfigs(index);
                ComboConfig.DisplayMember = "Name";
                ComboConfig.Enabled = true;
            }
        }

        private void ComboMixer_SelectedIndexChanged(object sender, EventArgs e) {
            MaybeEnableRecordButton();
        }

        private void ComboConfig_SelectedIndexChanged(object sender, EventArgs e) {
            int codecIndex = ComboCodec.SelectedIndex;
            int configIndex = ComboConfig.SelectedIndex;
            CodecConfig config = recData.GetCodecConfig(codecIndex, configIndex);
            // The first config chosen creates the recorder; later choices call ChangeCodec on that
            // same recorder.
            if (recData.RecordObj == null) {
                recData.CreateRecorder(config);
            } else {
                recData.RecordObj.ChangeCodec(config);
            }
            MaybeEnableRecordButton();
        }

        private void ButtonAddSink_Click(object sender, EventArgs e) {
            DialogResult dr = sinkDlg.ShowDialog(this);
            if (dr == DialogResult.OK) {
                AddSinkResult result = sinkDlg.RealResult;
                IntPtr targetID = IntPtr.Zero;
                string name;
                if (result.file != null) {
                    // Requires a recorder, which exists once a config has been selected.
                    targetID = recData.RecordObj.AddFileTarget(result.file);
                    name = "File - " + result.file;
                } else {
                    string actualFilePath = null;
                    // The port is passed by ref, and the listed name uses its value after the
                    // call.
                    targetID = recData.RecordObj.AddNetworkBroadcastTarget(ref result.port,
                        0, false, ref actualFilePath);
                    name = "Network port - " + result.port;
                }
                // A zero handle means the recorder added no target, so nothing is listed.
                if (targetID != IntPtr.Zero) {
                    ListViewItem item = ListViewTargets.Items.Add(name);
                    item.Tag = targetID;
                    MaybeEnableRecordButton();
                }
            }
        }

        private void ListViewTargets_SelectedIndexChanged(object sender, EventArgs e) {
            ButtonRemoveSink.Enabled = ((ListView)sender).SelectedItems.Count > 0;
        }

        private void ButtonRemoveSink_Click(object sender, EventArgs e) {
            // Remove is enabled only while an item is selected, so index 0 exists.
            ListViewItem item = ListViewTargets.SelectedItems[0];
            ListViewTargets.Items.Remove(item);
            IntPtr targetID = (IntPtr)item.Tag;
            recData.RecordObj.RemoveTarget(targetID);
        }

        private void ButtonRecord_Click(object sender, EventArgs e) {
            int index = ComboMixer.SelectedIndex;
            recData.Record(index);
            ((Button)sender).Enabled = false;
            ButtonPause.Enabled = ButtonStop.Enabled = true;
        }

        private void UpdatePauseButtonText(AudPausedState recording) {
            // Shows "Pause" while the state is recording and "Resume" for any other state.
            ButtonPause.Text = (recording == AudPausedState.kAudPausedRecording) ? "&Pause" : "R&esume";
        }

        private void ButtonPause_Click(object sender, EventArgs e) {
            // TogglePause returns the new state, which picks the button text.
            AudPausedState recording = recData.RecordObj.TogglePause();
            UpdatePauseButtonText(recording);
        }

        private void ButtonStop_Click(object sender, EventArgs e) {
            recData.RecordObj.Stop();
            ((Button)sender).Enabled = false;
            // After Stop the Pause label is reset and Record is enabled again, so recording can
            // restart with the same recorder.
            UpdatePauseButtonText(AudPausedState.kAudPausedRecording);
            ButtonPause.Enabled = false;
            ButtonRecord.Enabled = true;
        }
    }
}
