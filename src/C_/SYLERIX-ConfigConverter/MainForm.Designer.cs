namespace WelvaRix {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.myTargetLabel = new System.Windows.Forms.Label();
            this.myTargetComboBox = new System.Windows.Forms.ComboBox();
            this.myConvertButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // myTargetLabel
            //
            this.myTargetLabel.AutoSize = true;
            this.myTargetLabel.Location = new System.Drawing.Point(12, 15);
            this.myTargetLabel.Name = "myTargetLabel";
            this.myTargetLabel.Size = new System.Drawing.Size(40, 13);
            this.myTargetLabel.TabIndex = 0;
            this.myTargetLabel.Text = "Target";
            //
            // myTargetComboBox
            //
            this.myTargetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myTargetComboBox.Location = new System.Drawing.Point(70, 12);
            this.myTargetComboBox.Name = "myTargetComboBox";
            this.myTargetComboBox.Size = new System.Drawing.Size(160, 21);
            this.myTargetComboBox.TabIndex = 1;
            //
            // myConvertButton
            //
            this.myConvertButton.Location = new System.Drawing.Point(240, 10);
            this.myConvertButton.Name = "myConvertButton";
            this.myConvertButton.Size = new System.Drawing.Size(80, 25);
            this.myConvertButton.TabIndex = 2;
            this.myConvertButton.Text = "Convert...";
            this.myConvertButton.UseVisualStyleBackColor = true;
            this.myConvertButton.Click += new System.EventHandler(this.myConvertButton_Click);
            //
            // MainForm
            //
            this.ClientSize = new System.Drawing.Size(334, 47);
            this.Controls.Add(this.myConvertButton);
            this.Controls.Add(this.myTargetComboBox);
            this.Controls.Add(this.myTargetLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYLERIX-ConfigConverter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label myTargetLabel;
        private System.Windows.Forms.ComboBox myTargetComboBox;
        private System.Windows.Forms.Button myConvertButton;
    }
}
