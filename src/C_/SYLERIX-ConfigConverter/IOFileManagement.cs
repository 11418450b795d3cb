/*
 * Reads either a text command file or a binary settings file into an array of ConfigDataManagement
 * objects, one per output name, then writes each object's config into a temporary folder and zips
 * that folder. The text path groups "switch control function set" lines under the most recent
 * "switch select" name. The binary path takes either a single L2MS block or an SLCF archive of
 * size-prefixed L2MS and L2CF entries, builds a name from each L2MS block's MAC or route bytes,
 * and hands the remaining bytes to that name's object. myConfigData, myErrMessage and myErrLog are
 * shared by all steps, so a read must come before MakeZipFile, which consumes the data. Public
 * methods return true on failure.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WelvaRix {
    class IOFileManagement {
        private static class Constants {
            public const int SLAVE_SETTING_HEADER_SIZE = 16;

            public const int SLAVE_INFORMATION_HEADER_SIZE = 4;
            public const int SLAVE_INFORMATION_SPECIFY_MAC_ADDRESS = 0;
            public const int SLAVE_INFORMATION_SPECIFY_ROUTE = 1;
            public const int SLAVE_INFORMATION_SIZE_MACADDRESS = 8;
            public const int SLAVE_INFORMATION_SIZE_ROUTE_MULTIPLE = 4;
            public const int SLAVE_INFORMATION_SIZE_ROUTE_VER1 = 32;

            public const int ROUTE_TYPE_HITHERTO = 0;
            public const int ROUTE_TYPE_STACK = 1;
            public const int ROUTE_TYPE_LAN = 2;
            public const int ROUTE_TYPE_TUNNEL = 3;

            public const int FILE_IDENTIFIER_SIZE = 4;
            public const string FILE_IDENTIFIER_ARCHIVE = "SLCF";
            public const string FILE_IDENTIFIER_SLAVE_SETTING = "L2MS";
            public const string FILE_IDENTIFIER_CONFIG = "L2CF";
        }

        /// <summary>
        /// Grows by one slot per new output name; names are matched through CheckFileName, so
        /// blocks or text sections with the same name share one entry.
        /// </summary>
        private ConfigDataManagement[] myConfigData;
        private String myTempDir;
        private String myErrMessage;
        /// <summary>
        /// Holds the last failure text, or a debug note with a byte offset for binary errors; it is
        /// never cleared on success, so it can still show an older failure.
        /// </summary>
        private String myErrLog;

        public IOFileManagement() {
            // Path.GetTempPath ends with a separator, so the folder name is appended directly.
            myTempDir = System.IO.Path.GetTempPath() + @"SYLERIX2210-ConfigConverter";
            myErrMessage = null;
            myErrLog = "";
        }

        public String GetErrLog() {
            return myErrLog;
        }

        /// <summary>
        /// Clears only files, not subfolders, so that the zip built from this folder holds only
        /// what the current run writes.
        /// </summary>
        private void MakeTempFolder() {
            String[] fileList;

            if (Directory.Exists(myTempDir) == false) {
                Directory.CreateDirectory(myTempDir);
            }
            else {
                fileList = Directory.GetFiles(myTempDir);
                foreach (String file in fileList) {
                    // Read-only files would make File.Delete throw, so attributes are reset first.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
            }
        }

        private void DeleteTempFolder() {
            String[] fileList;

            if (Directory.Exists(myTempDir) == true) {
                fileList = Directory.GetFiles(myTempDir);
                foreach (String file in fileList) {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                // A non-recursive delete succeeds only when the folder is empty; the loop above
                // has removed the files.
                Directory.Delete(myTempDir, false);
            }
        }

        /// <summary>
        /// Returns true on failure; when gui is true the failure is also shown in a message box.
        /// </summary>
        public bool ReadTextFile(String filename, bool gui = true) {
            String line;
            int index = 0;
            String key;
            bool ret = false;

            System.Collections.Generic.List<String> lines = new System.Collections.Generic.List<String>();

            // Reset so that the checks below reflect only this call.
            myErrMessage = null;
            try {
                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    using (StreamReader streamReader = new StreamReader(fileStream)) {
                        while (streamReader.EndOfStream == false) {
                            lines.Add(streamReader.ReadLine());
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
                // Earlier data is dropped only after the file was read, so a failed read keeps it.
                myConfigData = null;

                for (int lineCounter = 0; lineCounter < lines.Count; lineCounter++) {
                    line = lines[lineCounter];
                    // A tab anywhere rejects the file, but lines already processed stay in
                    // myConfigData.
                    if (Regex.IsMatch(line, @"\t")) {
                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                        myErrLog = Properties.Resources.MessageFailedConvertFile;
                        break;
                    }

                    // Trimming and collapsing runs of spaces let the prefix checks match, e.g. "
                    // switch   select  a:b" becomes "switch select a:b".
                    line = line.Trim();
                    line = Regex.Replace(line, @" +", " ");

                    key = "switch select ";
                    if (line.StartsWith(key) == true) {
                        string outfile = line.Substring(key.Length, line.Length - key.Length);
                        // Colons are replaced so the name can be used as a file name, e.g. "a:b"
                        // becomes "a_b".
                        outfile = outfile.Replace(":", "_");
                        index = GetConfigDataIndex(outfile);
                    }

                    key = "switch control function set ";
                    // Lines before the first "switch select" are ignored because myConfigData is
                    // still null; after that, index keeps the last selected entry.
                    if (line.StartsWith(key) == true && myConfigData != null && myConfigData[index] != null) {
                        myConfigData[index].AnalyzeText(line.Substring(key.Length, line.Length - key.Length));
                    }

                    key = "no switch control function set ";
                    if (line.StartsWith(key) == true && myConfigData != null && myConfigData[index] != null) {
                        myConfigData[index].AnalyzeTextNo(line.Substring(key.Length, line.Length - key.Length));
                    }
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
        /// Returns true on failure, like ReadTextFile.
        /// </summary>
        public bool ReadBinFile(String filename, bool gui = true) {
            String identifier;
            int pos = 0;
            int slaveFileSize;
            bool ret = false;
            byte[] data = null;

            myErrMessage = null;
            try {
                data = File.ReadAllBytes(filename);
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
                myConfigData = null;

                // When the file has fewer than four bytes, the identifier is empty and falls into
                // the error branch below.
                identifier = GetFileIdentifier(data, pos);
                if (identifier == Constants.FILE_IDENTIFIER_SLAVE_SETTING) {
                    // A bare L2MS file is one block that runs to the end of the data.
                    AnalyzeBinL2MS(data, pos, data.Length);
                }
                else if (identifier == Constants.FILE_IDENTIFIER_ARCHIVE) {
                    // Archive layout after the 16-byte header: a 4-byte size, then an entry of
                    // that many bytes starting with its own identifier, e.g. size 100 at offset 16
                    // puts the entry at 20..119 and the next size at 120.
                    pos = pos + Constants.SLAVE_SETTING_HEADER_SIZE;
                    // The loop stops at the end of the data or at the first error.
                    while (pos < data.Length && myErrMessage == null) {
                        slaveFileSize = GetSlaveSettingFileSize(data, pos);
                        pos = pos + Constants.FILE_IDENTIFIER_SIZE;

                        identifier = GetFileIdentifier(data, pos);
                        if (identifier == Constants.FILE_IDENTIFIER_SLAVE_SETTING) {
                            // L2MS File
                            if (pos + slaveFileSize <= data.Length) {
                                // last is the exclusive end of this entry, so the parser cannot
                                // read into the next one.
                                AnalyzeBinL2MS(data, pos, pos + slaveFileSize);
                                pos = pos + slaveFileSize;
                            }
                            else {
                                myErrMessage = Properties.Resources.MessageFailedConvertFile;
                                myErrLog = String.Format("{0}:{1}", pos, "Error(Slave Size Over)");    // for Debug
                            }
                        }
                        else if (identifier == Constants.FILE_IDENTIFIER_CONFIG) {
                            // L2CF File
                            pos = pos + slaveFileSize;
                        }
                        else {
                            // Something bad
                            myErrMessage = Properties.Resources.MessageFailedConvertFile;
                            myErrLog = String.Format("{0}:{1}", pos, "Error(Incorrect File Identifer)");    // for Debug
                        }
                    }
                }
                else {
                    // Something bad
                    myErrMessage = Properties.Resources.MessageFailedConvertFile;
                    myErrLog = String.Format("{0}:{1}", pos, "Error(Incorrect File Identifer)");    // for Debug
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
        /// Parses one L2MS block between pos and last: a 16-byte header holding the version after
        /// the identifier, then a 4-byte information header (kind byte, method byte, 2-byte size),
        /// the information bytes, and the settings bytes that follow.
        /// </summary>
        private void AnalyzeBinL2MS(byte[] data, int pos, int last) {
            String outfile = "";
            int index = 0;
            int i;
            int specifyMethod = 0;
            int informationSize = 0;
            int port;
            int type;
            int type_num;
            int kind = 0;
            int version = 0;

            version = Utility.byte2long(data, pos + Constants.FILE_IDENTIFIER_SIZE);
            pos = pos + Constants.SLAVE_SETTING_HEADER_SIZE;
            // This check compares against the whole buffer, while the size check below uses last.
            if (pos + Constants.SLAVE_INFORMATION_HEADER_SIZE >= data.Length) {
                // No Slave Information
                myErrMessage = Properties.Resources.MessageFailedConvertFile;
                myErrLog = String.Format("{0}:Error(No Slave Information)", "");   // for Debug
            }
            else {
                kind = GetSlaveInformationKind(data, pos);
                // Only kinds 0 and 1 are accepted; kind also chooses the route format below.
                if (kind != 0 && kind != 1) {
                    myErrMessage = Properties.Resources.MessageFailedConvertFile;
                    myErrLog = String.Format("{0}:{1}", pos, "Error(Incorrect Slave Kind)");    // for Debug
                }
                if (myErrMessage == null) {
                    specifyMethod = GetSlaveInformationMethod(data, pos);
                    informationSize = GetSlaveInformationSize(data, pos);
                    // Keeps pos + informationSize within last, which keeps the settings copy
                    // length at zero or more.
                    if ((pos + Constants.SLAVE_INFORMATION_HEADER_SIZE + informationSize) > last) {
                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                        myErrLog = String.Format("{0}:{1}", (pos + 2), "Error(Slave Infomation Size Over)");    // for Debug
                    }
                    // pos now points at the information bytes.
                    pos = pos + Constants.SLAVE_INFORMATION_HEADER_SIZE;
                }
            }

            if (myErrMessage == null) {
                if (specifyMethod == Constants.SLAVE_INFORMATION_SPECIFY_MAC_ADDRESS) {
                    if (informationSize == Constants.SLAVE_INFORMATION_SIZE_MACADDRESS) {
                        // Only the first six of the eight bytes form the name, as lowercase
                        // two-digit hex joined by "_", e.g. 00 1a 2b 3c 4d 5e gives
                        // "00_1a_2b_3c_4d_5e".
                        outfile = String.Format(
                            @"{0:x2}_{1:x2}_{2:x2}_{3:x2}_{4:x2}_{5:x2}", data[pos], data[pos + 1], data[pos + 2], data[pos + 3], data[pos + 4], data[pos + 5]
                        );
                    }
                    else {
                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                        myErrLog = String.Format("{0}:{1}", (pos - 2), "Error(Incorrect MAC Address Size)");    // for Debug
                    }
                }
                else if (specifyMethod == Constants.SLAVE_INFORMATION_SPECIFY_ROUTE) {
                    outfile = "";
                    int routePos = pos;
                    // Kind 0 with version 1 uses one byte per hop in a fixed 32-byte field; every
                    // other kind and version uses 4-byte hop entries.
                    if (kind == 0 && version == 1) {
                        if (informationSize == Constants.SLAVE_INFORMATION_SIZE_ROUTE_VER1) {
                            // Ver.1
                            for (i = 0; i < Constants.SLAVE_INFORMATION_SIZE_ROUTE_VER1; i++) {
                                port = GetRoutePort(data, routePos);
                                // The first hop must be non-zero; later hops end at the first zero
                                // byte, e.g. bytes 3, 5, 0 give "port1.3-5".
                                if (i == 0) {
                                    if (port != 0) {
                                        outfile = outfile + String.Format(@"port1.{0}", port);
                                    }
                                    else {
                                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                                        myErrLog = String.Format("{0}:{1}", routePos, "Error(Incorrect Port Number)");    // for Debug
                                    }
                                }
                                else {
                                    if (port == 0)
                                        break;
                                    outfile = outfile + String.Format(@"-{0}", port);
                                }
                                routePos++;
                            }
                        }
                        else {
                            myErrMessage = Properties.Resources.MessageFailedConvertFile;
                            myErrLog = String.Format("{0}:{1}", (pos - 2), "Error(Incorrect Route Size)");    // for Debug
                        }
                    }
                    else if (informationSize % Constants.SLAVE_INFORMATION_SIZE_ROUTE_MULTIPLE == 0 && informationSize != 0) {
                        for (i = 0; i < informationSize / Constants.SLAVE_INFORMATION_SIZE_ROUTE_MULTIPLE; i++) {
                            // Stack
                            port = GetRoutePort(data, routePos);
                            type = GetRouteType(data, routePos);
                            type_num = GetRouteTypeNum(data, routePos);
                            routePos = routePos + Constants.SLAVE_INFORMATION_SIZE_ROUTE_MULTIPLE;
                            if (i == 0) {
                                // The first hop cannot be a tunnel; e.g. port 2, type 1, number 1
                                // gives "port1.2".
                                switch (type) {
                                    case Constants.ROUTE_TYPE_HITHERTO:
                                        outfile = outfile + String.Format(@"port1.{0}", port);
                                        break;
                                    case Constants.ROUTE_TYPE_STACK:
                                        outfile = String.Format(@"port{0}.{1}", type_num, port);
                                        break;
                                    case Constants.ROUTE_TYPE_LAN:
                                        outfile = String.Format(@"lan{0}_{1}", type_num, port);
                                        break;
                                    default:
                                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                                        myErrLog = String.Format("{0}:{1}", (routePos+1), "Error(Incorrect Slave Type)");    // for Debug
                                        break;
                                }
                            }
                            else {
                                // output file name Stack, i > 0
                                if (type != Constants.ROUTE_TYPE_TUNNEL && port == 0)
                                    break;
                                switch (type) {
                                    case Constants.ROUTE_TYPE_HITHERTO:
                                        outfile = outfile + String.Format(@"-{0}", port);
                                        break;
                                    case Constants.ROUTE_TYPE_STACK:
                                        outfile = outfile + String.Format(@"-{0}.{1}", type_num, port);
                                        break;
                                    case Constants.ROUTE_TYPE_LAN:
                                        outfile = outfile + String.Format(@"-lan{0}_{1}", type_num, port);
                                        break;
                                    case Constants.ROUTE_TYPE_TUNNEL:
                                        outfile = outfile + String.Format(@"-tn{0}", type_num);
                                        break;
                                    default:
                                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                                        myErrLog = String.Format("{0}:{1}", (routePos+1), "Error(Incorrect Slave Type)");    // for Debug
                                        break;
                                }
                            }
                        }
                    }
                    else {
                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                        myErrLog = String.Format("{0}:{1}", (pos - 2), "Error(Incorrect Route Size)");    // for Debug
                    }
                }
                else {
                    myErrMessage = Properties.Resources.MessageFailedConvertFile;
                    myErrLog = String.Format("{0}:{1}", (pos - 3), "Error(Incorrect Specify Method)");    // for Debug
                }

                if (myErrMessage == null) {
                    pos = pos + informationSize;
                    // The settings bytes run from after the information bytes to last and are
                    // copied out, so AnalyzeBin sees only this block.
                    int binSize = last - pos;
                    byte[] bin = new byte[binSize];
                    for (i = 0; i < binSize; i++) {
                        bin[i] = data[pos + i];
                    }
                    index = GetConfigDataIndex(outfile);
                    // AnalyzeBin returns true on failure; pos is passed with the copied bytes.
                    if (myConfigData[index].AnalyzeBin(bin, pos) == true) {
                        myErrMessage = Properties.Resources.MessageFailedConvertFile;
                        myErrLog = myConfigData[index].GetErrLog();
                    }
                }
            }

        }

        /// <summary>
        /// Finds the entry whose CheckFileName accepts the name, or appends a new one, so the
        /// returned index is always valid; a null array becomes a one-element array.
        /// </summary>
        private int GetConfigDataIndex(String outfile) {
            int index;

            if (myConfigData != null) {
                index = -1;
                for (int i = 0; i < myConfigData.Length; i++) {
                    if (myConfigData[i].CheckFileName(outfile) == true) {
                        index = i;
                        break;
                    }
                }
                if (index == -1) {
                    index = myConfigData.Length;
                    Array.Resize(ref myConfigData, index + 1);
                    myConfigData[index] = new ConfigDataManagement(outfile);
                }
            }
            else {
                index = 0;
                Array.Resize(ref myConfigData, index + 1);
                myConfigData[index] = new ConfigDataManagement(outfile);
            }

            return index;
        }

        /// <summary>
        /// Writes each entry that reports IsOutput into the temporary folder and stops at the first
        /// entry whose OutputConfigFile returns true (failure).
        /// </summary>
        bool WriteTextFile(bool gui) {
            bool ret = false;
            bool hasConvertData = false;
            if (myConfigData != null) {
                for (int i = 0; i < myConfigData.Length; i++) {
                    switch (myConfigData[i].IsOutput()) {
                        case true:
                            hasConvertData = true;
                            ret = myConfigData[i].OutputConfigFile(myTempDir);
                            if (ret == true) {
                                myErrLog = myConfigData[i].GetErrLog();
                                if (gui == false) {
                                    // This break leaves only the switch; the check below ends the
                                    // loop.
                                    break;
                                }
                                MessageBox.Show(myConfigData[i].GetErrLog());
                                break;
                            }
                            break;
                        default:
                            break;
                    }
                    if (ret == true) {
                        break;
                    }
                }
            }
            // Having nothing to output also counts as failure.
            if (ret == false && hasConvertData == false) {
                myErrMessage = Properties.Resources.MessageNoConvertData;
                myErrLog = Properties.Resources.MessageNoConvertData;
                if (gui == true) {
                    MessageBox.Show(myErrMessage);
                }
                ret = true;
            }

            // Data is consumed here whether or not writing worked, so a second call without a new
            // read reports no convert data.
            myConfigData = null;

            return ret;
        }

        /// <summary>
        /// With no outFile, runs in GUI mode and asks for the zip path; with one, runs silently and
        /// reports only through myErrLog.
        /// </summary>
        public bool MakeZipFile(String outFile = null) {
            bool gui = true;
            bool ret;

            // Clears leftovers from earlier runs so they are not zipped.
            MakeTempFolder();
            if (outFile != null) {
                gui = false;
            }
            ret = WriteTextFile(gui);
            // On a write failure the temporary folder is left in place and no zip is made.
            if (ret == false) {

                if (outFile == null) {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.FileName = "SYLERIX2210_SYLERIX2210P_config_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip";
                    saveFileDialog.Filter = "Zip File(*.zip)|*.zip";
                    // If the dialog is cancelled, outFile stays null, nothing is zipped, and the
                    // method still returns false.
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        outFile = saveFileDialog.FileName;
                    }
                }

                if (outFile != null) {
                    try {
                        // ZipFile.CreateFromDirectory throws when the target exists, so an old
                        // file is removed first.
                        if (File.Exists(outFile) == true) {
                            File.SetAttributes(outFile, System.IO.FileAttributes.Normal);
                            File.Delete(outFile);
                        }
                        // Files go at the archive root, and entry names are encoded as Shift_JIS.
                        ZipFile.CreateFromDirectory(myTempDir, outFile, CompressionLevel.Optimal, false, Encoding.GetEncoding("shift_jis"));
                    } catch (UnauthorizedAccessException) {
                        // Zip failures set only myErrLog, not myErrMessage.
                        ret = true;
                        myErrLog = Properties.Resources.MessageOutputFileError;
                    } catch (IOException) {
                        ret = true;
                        myErrLog = Properties.Resources.MessageOutputFileError;
                    }
                    if (ret == true && gui == true) {
                        MessageBox.Show(myErrLog);
                    }
                }
                DeleteTempFolder();

            }

            return ret;
        }

        private String GetFileIdentifier(byte[] data, int pos) {
            byte[] fileIdentifier = new byte[Constants.FILE_IDENTIFIER_SIZE];
            String str;

            // Returns an empty string when fewer than four bytes remain, so no identifier matches.
            if (data.Length >= (pos + Constants.FILE_IDENTIFIER_SIZE)) {
                for (int j = 0; j < Constants.FILE_IDENTIFIER_SIZE; j++) {
                    fileIdentifier[j] = data[pos + j];
                }
                str = System.Text.Encoding.GetEncoding("shift_jis").GetString(fileIdentifier);
            }
            else {
                str = "";
            }

            return str;
        }

        private int GetSlaveSettingFileSize (byte[] data, int pos) {
            return Utility.byte2long(data, pos);
        }

        /// <summary>
        /// Returns 0 past the end of data, which is also a valid kind.
        /// </summary>
        private int GetSlaveInformationKind(byte[] data, int pos) {
            if (data.Length < (pos + 1)) {
                return 0;
            }
            return data[pos];
        }

        private int GetSlaveInformationSize(byte[] data, int pos) {
            // The information size is the 2-byte value at offset 2 of the 4-byte information
            // header.
            return Utility.byte2short(data, pos + 2);
        }

        private int GetSlaveInformationMethod(byte[] data, int pos) {
            if (data.Length < (pos + 1)) {
                return 0;
            }
            return data[pos + 1];
        }

        private int GetRoutePort(byte[] data, int pos) {
            if (data.Length < (pos + 1)) {
                return 0;
            }
            return data[pos];
        }

        private int GetRouteType(byte[] data, int pos) {
            if (data.Length < (pos + 1)) {
                return 0;
            }
            return data[pos + 1];
        }

        private int GetRouteTypeNum(byte[] data, int pos) {
            // The type number is the 2-byte value after the port and type bytes of a route entry.
            return Utility.byte2short(data, pos + 2);
        }
    }
}
