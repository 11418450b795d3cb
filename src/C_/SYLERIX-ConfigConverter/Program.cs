/*
 * Entry point that either opens the window, when started with no arguments, or converts one file
 * from the command line. Both paths end in ConvertFile, which sends the slave model to
 * IOFileManagement (read, then zip) and any other target to IOFileManagement2 (read as SWP1, then
 * write text). Each manager keeps its own error log, which is handed back to the caller.
 */
using System;
using System.Windows.Forms;

namespace WelvaRix {
    static class Program {
        public const String SLAVE_MODEL = "SYLERIX2210";

        [STAThread]
        internal static int Main(string[] args) {
            if (args.Length == 0) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
                return 0;
            }

            // Debug counts only as a fifth argument, and only with a named target model, e.g.
            // "SYLERIX3100 in out info debug".
            bool debugMode = (args.Length == 5 && args[4] == "debug");
            if ((args.Length == 3 && args[0] == SLAVE_MODEL)
                || ((args.Length == 4 || debugMode) && Enum.IsDefined(typeof(Utility.Constants.DST_MODEL), args[0]))) {
                String errLog;
                // The log is printed only on failure, giving exit code 1; a successful conversion
                // returns 0 and prints nothing.
                if (ConvertFile(args[0], args[1], args[2], args.Length > 3 ? args[3] : null, debugMode, false, out errLog) == true) {
                    Console.WriteLine(errLog);
                    return 1;
                }
                return 0;
            }

            Console.WriteLine("Usage:");
            Console.WriteLine("  SYLERIX-ConfigConverter.exe " + SLAVE_MODEL + " <input> <output.zip>");
            Console.WriteLine("  SYLERIX-ConfigConverter.exe <" + String.Join("|", Enum.GetNames(typeof(Utility.Constants.DST_MODEL))) + "> <input> <output> <info file> [debug]");
            return 1;
        }

        // Converts input for the target; a null output (and info file) asks where to save. Returns true on an error.
        internal static bool ConvertFile(String target, String input, String output, String infoFile, bool debugMode, bool gui, out String errLog) {
            bool ret;

            if (target == SLAVE_MODEL) {
                IOFileManagement ioFile = new IOFileManagement();
                // The extension check ignores case, so "CONF.TXT" is read as text; any other
                // extension is read as binary.
                if (input.EndsWith(".txt", StringComparison.OrdinalIgnoreCase) == true) {
                    ret = ioFile.ReadTextFile(input, gui);
                }
                else {
                    ret = ioFile.ReadBinFile(input, gui);
                }
                // The zip is written only after a successful read.
                if (ret == false) {
                    ret = ioFile.MakeZipFile(output);
                }
                errLog = ioFile.GetErrLog();
            }
            else {
                IOFileManagement2 ioFile = new IOFileManagement2();
                // Main checks the name with Enum.IsDefined first, and the window lists only enum
                // names besides the slave model, so Parse gets a valid name from both callers.
                Utility.Constants.DST_MODEL dstModel = (Utility.Constants.DST_MODEL)Enum.Parse(typeof(Utility.Constants.DST_MODEL), target);
                ret = ioFile.ReadTextFile(input, Utility.Constants.SRC_MODEL.SWP1, dstModel, gui);
                if (ret == false) {
                    ret = ioFile.WriteTextFile(output, infoFile, debugMode);
                }
                errLog = ioFile.GetErrLog();
            }
            return ret;
        }
    }
}
