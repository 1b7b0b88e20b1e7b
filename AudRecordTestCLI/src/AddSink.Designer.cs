namespace AudRecordTestCLI
{
    partial class AddSink
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GroupFile = new System.Windows.Forms.GroupBox();
            this.ButtonSelect = new System.Windows.Forms.Button();
            this.TextFilePath = new System.Windows.Forms.TextBox();
            this.LabelFilePath = new System.Windows.Forms.Label();
            this.GroupNetwork = new System.Windows.Forms.GroupBox();
            this.ButtonRandomPort = new System.Windows.Forms.Button();
            this.TextPortNumber = new System.Windows.Forms.TextBox();
            this.LabelPort = new System.Windows.Forms.Label();
            this.ButtonCreate = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.DlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.GroupFile.SuspendLayout();
            this.GroupNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupFile
            // 
            this.GroupFile.Controls.Add(this.ButtonSelect);
            this.GroupFile.Controls.Add(this.TextFilePath);
            this.GroupFile.Controls.Add(this.LabelFilePath);
            this.GroupFile.Location = new System.Drawing.Point(3, 10);
            this.GroupFile.Name = "GroupFile";
            this.GroupFile.Size = new System.Drawing.Size(274, 106);
            this.GroupFile.TabIndex = 0;
            this.GroupFile.TabStop = false;
            this.GroupFile.Text = "File Target";
            // 
            // ButtonSelect
            // 
            this.ButtonSelect.Location = new System.Drawing.Point(80, 67);
            this.ButtonSelect.Name = "ButtonSelect";
            this.ButtonSelect.Size = new System.Drawing.Size(112, 30);
            this.ButtonSelect.TabIndex = 2;
            this.ButtonSelect.Text = "&Select File";
            this.ButtonSelect.UseVisualStyleBackColor = true;
            this.ButtonSelect.Click += new System.EventHandler(this.ButtonSelect_Click);
            // 
            // TextFilePath
            // 
            this.TextFilePath.Location = new System.Drawing.Point(5, 43);
            this.TextFilePath.Name = "TextFilePath";
            this.TextFilePath.Size = new System.Drawing.Size(263, 20);
            this.TextFilePath.TabIndex = 1;
            this.TextFilePath.TextChanged += new System.EventHandler(this.TextFilePath_TextChanged);
            // 
            // LabelFilePath
            // 
            this.LabelFilePath.AutoSize = true;
            this.LabelFilePath.Location = new System.Drawing.Point(6, 26);
            this.LabelFilePath.Name = "LabelFilePath";
            this.LabelFilePath.Size = new System.Drawing.Size(48, 13);
            this.LabelFilePath.TabIndex = 0;
            this.LabelFilePath.Text = "File Path";
            // 
            // GroupNetwork
            // 
            this.GroupNetwork.Controls.Add(this.ButtonRandomPort);
            this.GroupNetwork.Controls.Add(this.TextPortNumber);
            this.GroupNetwork.Controls.Add(this.LabelPort);
            this.GroupNetwork.Location = new System.Drawing.Point(4, 124);
            this.GroupNetwork.Name = "GroupNetwork";
            this.GroupNetwork.Size = new System.Drawing.Size(272, 57);
            this.GroupNetwork.TabIndex = 1;
            this.GroupNetwork.TabStop = false;
            this.GroupNetwork.Text = "Network Port";
            // 
            // ButtonRandomPort
            // 
            this.ButtonRandomPort.Location = new System.Drawing.Point(152, 21);
            this.ButtonRandomPort.Name = "ButtonRandomPort";
            this.ButtonRandomPort.Size = new System.Drawing.Size(113, 23);
            this.ButtonRandomPort.TabIndex = 4;
            this.ButtonRandomPort.Text = "&Random";
            this.ButtonRandomPort.UseVisualStyleBackColor = true;
            this.ButtonRandomPort.Click += new System.EventHandler(this.ButtonRandomPort_Click);
            // 
            // TextPortNumber
            // 
            this.TextPortNumber.Location = new System.Drawing.Point(43, 23);
            this.TextPortNumber.Name = "TextPortNumber";
            this.TextPortNumber.Size = new System.Drawing.Size(103, 20);
            this.TextPortNumber.TabIndex = 3;
            this.TextPortNumber.TextChanged += new System.EventHandler(this.TextPortNumber_TextChanged);
            this.TextPortNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextPortNumber_KeyDown);
            // 
            // LabelPort
            // 
            this.LabelPort.AutoSize = true;
            this.LabelPort.Location = new System.Drawing.Point(8, 26);
            this.LabelPort.Name = "LabelPort";
            this.LabelPort.Size = new System.Drawing.Size(26, 13);
            this.LabelPort.TabIndex = 0;
            this.LabelPort.Text = "Port";
            // 
            // ButtonCreate
            // 
            this.ButtonCreate.Enabled = false;
            this.ButtonCreate.Location = new System.Drawing.Point(6, 190);
            this.ButtonCreate.Name = "ButtonCreate";
            this.ButtonCreate.Size = new System.Drawing.Size(89, 29);
            this.ButtonCreate.TabIndex = 5;
            this.ButtonCreate.Text = "&Create";
            this.ButtonCreate.UseVisualStyleBackColor = true;
            this.ButtonCreate.Click += new System.EventHandler(this.ButtonCreate_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(180, 190);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(90, 28);
            this.ButtonCancel.TabIndex = 6;
            this.ButtonCancel.Text = "Cance&l";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // DlgSaveFile
            // 
            this.DlgSaveFile.DefaultExt = "*.wma";
            this.DlgSaveFile.Filter = "WMA Files (*.wma)|*.wma|All Files|*.*";
            // 
            // AddSink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 232);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonCreate);
            this.Controls.Add(this.GroupNetwork);
            this.Controls.Add(this.GroupFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSink";
            this.Text = "Create Target";
            this.GroupFile.ResumeLayout(false);
            this.GroupFile.PerformLayout();
            this.GroupNetwork.ResumeLayout(false);
            this.GroupNetwork.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GroupFile;
        private System.Windows.Forms.TextBox TextFilePath;
        private System.Windows.Forms.Label LabelFilePath;
        private System.Windows.Forms.Button ButtonSelect;
        private System.Windows.Forms.GroupBox GroupNetwork;
        private System.Windows.Forms.Button ButtonRandomPort;
        private System.Windows.Forms.TextBox TextPortNumber;
        private System.Windows.Forms.Label LabelPort;
        private System.Windows.Forms.Button ButtonCreate;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.SaveFileDialog DlgSaveFile;

        private System.Random rand;
        private AddSinkResult result;
        private System.Drawing.Color originalTextBackColor;
        private System.Drawing.Color originalTextForeColor;

        public AddSinkResult RealResult { get { return result; } }
    }
}
