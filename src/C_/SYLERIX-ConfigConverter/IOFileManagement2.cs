/*
 * Drives a single conversion through one ConfigDataManagement2 object. ReadTextFile builds that
 * object for the given source and destination models, feeds it each Shift_JIS line with a 1-based
 * line number, and calls Convert. WriteTextFile then writes the result to a given or dialog-chosen
 * path. After a successful write, it reports the object's error info and, in debug mode, its debug
 * log. WriteTextFile always drops the object, so each write needs a fresh ReadTextFile first. Both
 * methods return true on failure.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WelvaRix {
    class IOFileManagement2 {
        private ConfigDataManagement2 myConfigData;
        private String myErrMessage;
        private String myErrLog;

        public IOFileManagement2() {
            myErrMessage = null;
            myErrLog = "";
        }

        public String GetErrLog() {
            return myErrLog;
        }

        public bool ReadTextFile(String filename, Utility.Constants.SRC_MODEL srcModel, Utility.Constants.DST_MODEL dstModel, bool gui = true) {
            bool ret = false;

            int lineCounter = 1;
            // A new object per read discards any earlier conversion.
            myConfigData = new ConfigDataManagement2(srcModel, dstModel);
            myErrMessage = null;

            try {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    using (StreamReader streamReader = new StreamReader(fileStream, Encoding.GetEncoding("Shift_JIS"))) {
                        while (streamReader.EndOfStream == false) {
                            myConfigData.SetConfigOneLine(lineCounter, streamReader.ReadLine());
                            lineCounter++;
                        }
                    }
                }
            }
            catch (FileNotFoundException) {
                myErrMessage = Properties.Resources.MessageInputFileNotFound;
                myErrLog = Properties.Resources.MessageInputFileNotFound;
            }
            catch (IOException) {
                myErrMessage = Properties.Resources.MessageInputFileIoException;
                myErrLog = Properties.Resources.MessageInputFileIoException;
            }

            if (myErrMessage == null) {
                // Convert returns false on failure, the reverse of this class's convention.
                if (myConfigData.Convert() == false) {
                    myErrMessage = Properties.Resources.MessageFailedConvertFile;
                    myErrLog = Properties.Resources.MessageFailedConvertFile;
                }
            }

            if (myErrMessage != null) {
                ret = true;
                if (gui == true) {
                    MessageBox.Show(myErrMessage);
                }
            }
            return ret;
        }

        /// <summary>
        /// Message boxes appear only when both outFile and infoFile are null. Error info, however,
        /// still goes to a dialog whenever infoFile is null.
        /// </summary>
        public bool WriteTextFile(String outFile = null, String infoFile = null, bool debugMode = false) {
            bool gui = false;
            bool ret = false;

            if (outFile == null && infoFile == null) {
                gui = true;
            }

            // Cancelling the dialog writes nothing and returns false, and the data is still
            // dropped.
            if (outFile == null) {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = myConfigData.GetDstModel().ToString() + "_config_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                saveFileDialog.Filter = "Txt File(*.txt)|*.txt";
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    outFile = saveFileDialog.FileName;
                }
            }

            if (outFile != null) {
                // OutputConfigFile returns true on failure.
                ret = myConfigData.OutputConfigFile(outFile);
                if (ret == true) {
                    myErrLog = myConfigData.GetErrLog();
                    if (gui) {
                        MessageBox.Show(myConfigData.GetErrLog());
                    }
                }
                else {
                    // Error info is reported only after a successful write.
                    PrintErrInfo(infoFile);
                    if (debugMode == true && infoFile != null) {
                        String path = Path.GetDirectoryName(infoFile);
                        String header = Path.GetFileNameWithoutExtension(infoFile);
                        String ext = Path.GetExtension(infoFile);
                        // The debug log sits beside the info file with "_debug" added, e.g.
                        // "out/info.txt" gives "out/info_debug.txt".
                        PrintDebugLog(Path.Combine(path, header + "_debug" + ext));
                    }
                }
            }

            myConfigData = null;

            return ret;
        }

        void PrintErrInfo(String infoFile = null) {
            // Sorted before counting and printing, so the dialog and the file list entries in the
            // same order.
            myConfigData.SortErrInfo();
            if (myConfigData.GetErrInfoCount() > 0) {
                if (infoFile == null) {
                    String dialogText = "";
                    for (int i = 0; i < myConfigData.GetErrInfoCount(); i++) {
                        if (i != 0)
                            dialogText = dialogText + System.Environment.NewLine;
                        dialogText = dialogText + myConfigData.GetErrInfo(i);
                    }
                    // Entries are joined by newlines into one text for the dialog.
                    ErrorInfoDialog dialog = new ErrorInfoDialog(dialogText);
                    dialog.ShowDialog();
                }
                else {
                    try {
                        using (var sw = new StreamWriter(infoFile)) {
                            for (int i = 0; i < myConfigData.GetErrInfoCount(); i++) {
                                sw.WriteLine(myConfigData.GetErrInfo(i));
                            }
                        }
                    }
                    catch {
                        // Write failures go only to the console and do not change WriteTextFile's
                        // result.
                        System.Console.WriteLine("Cannnot write {0}", infoFile);
                    }
                }
            }
        }

        void PrintDebugLog(String debugFile) {
            // No file is created when the debug log is empty; otherwise StreamWriter replaces any
            // existing file.
            if (myConfigData.GetDebugLogCount() > 0) {
                myConfigData.SortDebugLog();
                try {
                    using (var sw = new StreamWriter(debugFile)) {
                        for (int i = 0; i < myConfigData.GetDebugLogCount(); i++) {
                            sw.WriteLine(myConfigData.GetDebugLog(i));
                        }
                    }
                }
                catch {
                    System.Console.WriteLine("Cannnot write {0}", debugFile);
                }
            }
        }
    }
}
