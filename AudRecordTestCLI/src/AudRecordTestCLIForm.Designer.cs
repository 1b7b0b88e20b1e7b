namespace AudRecordTestCLI
{
    partial class AudRecordTestCLIForm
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
            this.labelMixer = new System.Windows.Forms.Label();
            this.labelCodec = new System.Windows.Forms.Label();
            this.labelConfig = new System.Windows.Forms.Label();
            this.ComboMixer = new System.Windows.Forms.ComboBox();
            this.ComboCodec = new System.Windows.Forms.ComboBox();
            this.ComboConfig = new System.Windows.Forms.ComboBox();
            this.ButtonAddSink = new System.Windows.Forms.Button();
            this.ButtonRemoveSink = new System.Windows.Forms.Button();
            this.ListViewTargets = new System.Windows.Forms.ListView();
            this.ListViewColumnHeaderDescription = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ButtonRecord = new System.Windows.Forms.Button();
            this.ButtonPause = new System.Windows.Forms.Button();
            this.ButtonStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMixer
            // 
            this.labelMixer.AutoSize = true;
            this.labelMixer.Location = new System.Drawing.Point(9, 14);
            this.labelMixer.Name = "labelMixer";
            this.labelMixer.Size = new System.Drawing.Size(32, 13);
            this.labelMixer.TabIndex = 0;
            this.labelMixer.Text = "Mixer";
            // 
            // labelCodec
            // 
            this.labelCodec.AutoSize = true;
            this.labelCodec.Location = new System.Drawing.Point(9, 43);
            this.labelCodec.Name = "labelCodec";
            this.labelCodec.Size = new System.Drawing.Size(38, 13);
            this.labelCodec.TabIndex = 1;
            this.labelCodec.Text = "Codec";
            // 
            // labelConfig
            // 
            this.labelConfig.AutoSize = true;
            this.labelConfig.Location = new System.Drawing.Point(9, 73);
            this.labelConfig.Name = "labelConfig";
            this.labelConfig.Size = new System.Drawing.Size(37, 13);
            this.labelConfig.TabIndex = 2;
            this.labelConfig.Text = "Config";
            // 
            // ComboMixer
            // 
            this.ComboMixer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMixer.FormattingEnabled = true;
            this.ComboMixer.Location = new System.Drawing.Point(61, 10);
            this.ComboMixer.Name = "ComboMixer";
            this.ComboMixer.Size = new System.Drawing.Size(219, 21);
            this.ComboMixer.TabIndex = 3;
            this.ComboMixer.SelectedIndexChanged += new System.EventHandler(this.ComboMixer_SelectedIndexChanged);
            // 
            // ComboCodec
            // 
            this.ComboCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboCodec.FormattingEnabled = true;
            this.ComboCodec.Location = new System.Drawing.Point(61, 40);
            this.ComboCodec.Name = "ComboCodec";
            this.ComboCodec.Size = new System.Drawing.Size(219, 21);
            this.ComboCodec.TabIndex = 4;
            this.ComboCodec.SelectedIndexChanged += new System.EventHandler(this.ComboCodec_SelectedIndexChanged);
            // 
            // ComboConfig
            // 
            this.ComboConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboConfig.Enabled = false;
            this.ComboConfig.FormattingEnabled = true;
            this.ComboConfig.Location = new System.Drawing.Point(61, 70);
            this.ComboConfig.Name = "ComboConfig";
            this.ComboConfig.Size = new System.Drawing.Size(219, 21);
            this.ComboConfig.TabIndex = 5;
            this.ComboConfig.SelectedIndexChanged += new System.EventHandler(this.ComboConfig_SelectedIndexChanged);
            // 
            // ButtonAddSink
            // 
            this.ButtonAddSink.Location = new System.Drawing.Point(12, 102);
            this.ButtonAddSink.Name = "ButtonAddSink";
            this.ButtonAddSink.Size = new System.Drawing.Size(97, 36);
            this.ButtonAddSink.TabIndex = 6;
            this.ButtonAddSink.Text = "&Add Sink";
            this.ButtonAddSink.UseVisualStyleBackColor = true;
            this.ButtonAddSink.Click += new System.EventHandler(this.ButtonAddSink_Click);
            // 
            // ButtonRemoveSink
            // 
            this.ButtonRemoveSink.Enabled = false;
            this.ButtonRemoveSink.Location = new System.Drawing.Point(182, 102);
            this.ButtonRemoveSink.Name = "ButtonRemoveSink";
            this.ButtonRemoveSink.Size = new System.Drawing.Size(97, 36);
            this.ButtonRemoveSink.TabIndex = 7;
            this.ButtonRemoveSink.Text = "&Remove Sink";
            this.ButtonRemoveSink.UseVisualStyleBackColor = true;
            this.ButtonRemoveSink.Click += new System.EventHandler(this.ButtonRemoveSink_Click);
            // 
            // ListViewTargets
            // 
            this.ListViewTargets.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ListViewTargets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListViewColumnHeaderDescription});
            this.ListViewTargets.FullRowSelect = true;
            this.ListViewTargets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewTargets.HideSelection = false;
            this.ListViewTargets.Location = new System.Drawing.Point(12, 149);
            this.ListViewTargets.MultiSelect = false;
            this.ListViewTargets.Name = "ListViewTargets";
            this.ListViewTargets.Size = new System.Drawing.Size(266, 92);
            this.ListViewTargets.TabIndex = 8;
            this.ListViewTargets.UseCompatibleStateImageBehavior = false;
            this.ListViewTargets.View = System.Windows.Forms.View.Details;
            this.ListViewTargets.SelectedIndexChanged += new System.EventHandler(this.ListViewTargets_SelectedIndexChanged);
            // 
            // ListViewColumnHeaderDescription
            // 
            this.ListViewColumnHeaderDescription.Text = "";
            this.ListViewColumnHeaderDescription.Width = 262;
            // 
            // ButtonRecord
            // 
            this.ButtonRecord.Enabled = false;
            this.ButtonRecord.Location = new System.Drawing.Point(12, 247);
            this.ButtonRecord.Name = "ButtonRecord";
            this.ButtonRecord.Size = new System.Drawing.Size(83, 29);
            this.ButtonRecord.TabIndex = 9;
            this.ButtonRecord.Text = "Re&cord";
            this.ButtonRecord.UseVisualStyleBackColor = true;
            this.ButtonRecord.Click += new System.EventHandler(this.ButtonRecord_Click);
            // 
            // ButtonPause
            // 
            this.ButtonPause.Enabled = false;
            this.ButtonPause.Location = new System.Drawing.Point(102, 247);
            this.ButtonPause.Name = "ButtonPause";
            this.ButtonPause.Size = new System.Drawing.Size(85, 29);
            this.ButtonPause.TabIndex = 10;
            this.ButtonPause.Text = "&Pause";
            this.ButtonPause.UseVisualStyleBackColor = true;
            this.ButtonPause.Click += new System.EventHandler(this.ButtonPause_Click);
            // 
            // ButtonStop
            // 
            this.ButtonStop.Enabled = false;
            this.ButtonStop.Location = new System.Drawing.Point(194, 247);
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.Size = new System.Drawing.Size(85, 29);
            this.ButtonStop.TabIndex = 11;
            this.ButtonStop.Text = "&Stop";
            this.ButtonStop.UseVisualStyleBackColor = true;
            this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // AudRecordTestCLIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 288);
            this.Controls.Add(this.ButtonStop);
            this.Controls.Add(this.ButtonPause);
            this.Controls.Add(this.ButtonRecord);
            this.Controls.Add(this.ListViewTargets);
            this.Controls.Add(this.ButtonRemoveSink);
            this.Controls.Add(this.ButtonAddSink);
            this.Controls.Add(this.ComboConfig);
            this.Controls.Add(this.ComboCodec);
            this.Controls.Add(this.ComboMixer);
            this.Controls.Add(this.labelConfig);
            this.Controls.Add(this.labelCodec);
            this.Controls.Add(this.labelMixer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "AudRecordTestCLIForm";
            this.Text = "AudRecordCLITest";
            this.Load += new System.EventHandler(this.AudRecordTestCLIForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AudRecordTestCLIForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelMixer;
        private System.Windows.Forms.Label labelCodec;
        private System.Windows.Forms.Label labelConfig;
        private System.Windows.Forms.ComboBox ComboMixer;
        private System.Windows.Forms.ComboBox ComboCodec;
        private System.Windows.Forms.ComboBox ComboConfig;
        private System.Windows.Forms.Button ButtonAddSink;
        private System.Windows.Forms.Button ButtonRemoveSink;
        private System.Windows.Forms.ListView ListViewTargets;
        private System.Windows.Forms.Button ButtonRecord;
        private System.Windows.Forms.Button ButtonPause;
        private System.Windows.Forms.Button ButtonStop;
        private System.Windows.Forms.ColumnHeader ListViewColumnHeaderDescription;
    }
}
