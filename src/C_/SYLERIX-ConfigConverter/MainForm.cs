/*
 * Window where the user picks a target model and an input file, and the conversion then runs
 * through Program.ConvertFile in GUI mode.
 */
using System;
using System.Windows.Forms;

namespace WelvaRix {
    public partial class MainForm : Form {
        public MainForm() {
            InitializeComponent();
            // The slave model is added first, so index 0 selects it by default.
            myTargetComboBox.Items.Add(Program.SLAVE_MODEL);
            myTargetComboBox.Items.AddRange(Enum.GetNames(typeof(Utility.Constants.DST_MODEL)));
            myTargetComboBox.SelectedIndex = 0;
        }

        private void myConvertButton_Click(object sender, EventArgs e) {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                String errLog;
                Program.ConvertFile(myTargetComboBox.Text, openFileDialog.FileName, null, null, false, true, out errLog);
            }
        }
    }
}
