/*
 * Dialog that lets the user pick either a file path or a network port as a recording target and
 * hands the choice back through RealResult. Each edit in either box clears any error colouring and
 * re-checks whether Create may be enabled. Create checks the one filled box, stores it in the
 * result and hides the form with OK, or paints that box as an error and flags it in its Tag so the
 * next edit restores it. The form is hidden rather than closed, so one instance can be shown again
 * with its earlier text.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace AudRecordTestCLI {

    /// <summary>
    /// Outcome of the dialog: after OK, file is non-null for a file target; otherwise file is null
    /// and port holds the parsed port number.
    /// </summary>
    public struct AddSinkResult {
        public string file;
        public uint   port;
    }

    public partial class AddSink : Form {

        public AddSink() {
            InitializeComponent();
            TextFilePath.Text = TextPortNumber.Text = "";
            rand = new Random();
            result = new AddSinkResult();
            // The colours are captured before any error styling so RestoreTextColorIfNecessary can
            // put them back; a null Tag means the box is not flagged.
            originalTextBackColor = TextFilePath.BackColor;
            originalTextForeColor = TextFilePath.ForeColor;
            TextFilePath.Tag = TextPortNumber.Tag = null;
        }

        private void ButtonSelect_Click(object sender, EventArgs e) {
            if (DlgSaveFile.InitialDirectory == null) {
                DlgSaveFile.InitialDirectory =
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            DialogResult dr = DlgSaveFile.ShowDialog(this);
            if (dr == DialogResult.OK) {
                TextFilePath.Text = DlgSaveFile.FileName;
            }
        }

        private void ButtonRandomPort_Click(object sender, EventArgs e) {
            // The upper bound of Next is exclusive, so the port lies in 1000..65534.
            int n = rand.Next(1000, 65535);
            TextPortNumber.Text = n.ToString();
        }

        private void ToggleCreateButton() {
            int fileLen = TextFilePath.Text.Length;
            int portLen = TextPortNumber.Text.Length;
            // Enabled when just one box is filled enough: a file "C:\a" (4 chars) with an empty
            // port enables it, a port "80" alone does not (under 4 digits), and any text in both
            // boxes disables it.
            bool enable = ((fileLen > 3 || portLen >= 4) && (fileLen <= 0 || portLen <= 0));
            ButtonCreate.Enabled = enable;
        }

        private void RestoreTextColorIfNecessary(object box) {
            TextBox textbox = (TextBox)box;
            if (textbox.Tag != null) {
                textbox.BackColor = originalTextBackColor;
                textbox.ForeColor = originalTextForeColor;
                textbox.Tag = null;
            }
        }

        private void TextFilePath_TextChanged(object sender, EventArgs e) {
            RestoreTextColorIfNecessary(sender);
            ToggleCreateButton();
        }

        private void TextPortNumber_TextChanged(object sender, EventArgs e) {
            RestoreTextColorIfNecessary(sender);
            ToggleCreateButton();
        }

        /// <summary>
        /// Suppresses every key other than the top-row and keypad digits, Backspace and Delete; the
        /// text is still parsed again in ButtonCreate_Click.
        /// </summary>
        private void TextPortNumber_KeyDown(object sender, KeyEventArgs e) {
            Keys key = e.KeyCode;
            if (key < Keys.D0 || key > Keys.D9) {
                if ((key < Keys.NumPad0 || key > Keys.NumPad9) &&
                    key != Keys.Back && key != Keys.Delete) {
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void ButtonCreate_Click(object sender, EventArgs e) {
            result.file = null;
            result.port = 0;
            TextBox errbox = null;
            bool ok = false;
            // if the port texstbox has text, try a network port
            if (TextPortNumber.Text != null && TextPortNumber.Text.Length > 0) {
                // A failed parse, such as "99999999999" overflowing a uint, leaves ok false and
                // port 0, so the port box gets the error colours.
                ok = UInt32.TryParse(TextPortNumber.Text, out result.port);
                errbox = TextPortNumber;
            } else {
                errbox = TextFilePath;
                string fullpath = TextFilePath.Text;
                try {
                    string filename = Path.GetFileName(fullpath);
                    string pathonly = Path.GetDirectoryName(fullpath);
                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                    char[] invalidPathChars = Path.GetInvalidPathChars();
                    // if neither the file name nor the path contain invalid chars do a file target
                    if (filename.IndexOfAny(invalidFileNameChars) == -1  &&
                        pathonly.IndexOfAny(invalidPathChars) == -1) {
                        result.file = TextFilePath.Text;
                        ok = true;
                    }
                } catch (ArgumentException) {
                    // the path methods refuse a path with invalid chars (or only blanks): not ok
                }
            }
            if (ok) {
                this.DialogResult = DialogResult.OK;
                this.Hide();
            } else {
                // The checked box turns red on yellow and Tag 1 flags it, so the next edit in it
                // runs RestoreTextColorIfNecessary.
                errbox.BackColor = Color.Red;
                errbox.ForeColor = Color.Yellow;
                errbox.Tag = 1;
            }
        }
    }
}
