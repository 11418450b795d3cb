namespace WelvaRix {
    partial class ErrorInfoDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.myInfoTextBox = new System.Windows.Forms.TextBox();
            this.myOkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // myInfoTextBox
            //
            this.myInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myInfoTextBox.Location = new System.Drawing.Point(12, 12);
            this.myInfoTextBox.Multiline = true;
            this.myInfoTextBox.Name = "myInfoTextBox";
            this.myInfoTextBox.ReadOnly = true;
            this.myInfoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.myInfoTextBox.Size = new System.Drawing.Size(760, 400);
            this.myInfoTextBox.TabIndex = 1;
            this.myInfoTextBox.WordWrap = false;
            //
            // myOkButton
            //
            this.myOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.myOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.myOkButton.Location = new System.Drawing.Point(697, 424);
            this.myOkButton.Name = "myOkButton";
            this.myOkButton.Size = new System.Drawing.Size(75, 25);
            this.myOkButton.TabIndex = 0;
            this.myOkButton.Text = "OK";
            this.myOkButton.UseVisualStyleBackColor = true;
            //
            // ErrorInfoDialog
            //
            this.AcceptButton = this.myOkButton;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.myOkButton);
            this.Controls.Add(this.myInfoTextBox);
            this.Name = "ErrorInfoDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings to fix";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox myInfoTextBox;
        private System.Windows.Forms.Button myOkButton;
    }
}
