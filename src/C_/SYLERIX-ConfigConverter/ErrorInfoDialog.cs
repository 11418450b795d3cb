/*
 * Form that displays the text passed to its constructor in an info text box.
 */
using System;
using System.Windows.Forms;

namespace WelvaRix {
    public partial class ErrorInfoDialog : Form {
        public ErrorInfoDialog(String text) {
            InitializeComponent();
            myInfoTextBox.Text = text;
        }
    }
}
