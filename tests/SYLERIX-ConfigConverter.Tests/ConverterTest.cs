using System;
using System.IO;
using Xunit;

// IOFileManagement works in one fixed temp folder and the command line writes to the console: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelvaRix.Tests {
    public abstract class ConverterTest : IDisposable {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder.
        /// </summary>
        private readonly String myDir = Path.Combine(Path.GetTempPath(), "ConfigConverterTest-" + Guid.NewGuid().ToString("N"));

        protected ConverterTest() {
            Directory.CreateDirectory(myDir);
        }

        public void Dispose() {
            // Recursive, so whatever a test wrote there goes too.
            Directory.Delete(myDir, true);
        }

        protected String PathOf(String name) {
            return Path.Combine(myDir, name);
        }

        protected String Write(String name, params String[] lines) {
            File.WriteAllText(PathOf(name), String.Join("\n", lines) + "\n");
            return PathOf(name);
        }

        // Program.Main as the command line runs it: its exit code, and what it printed
        protected static int RunMain(out String printed, params String[] args) {
            TextWriter console = Console.Out;
            StringWriter writer = new StringWriter();
            int exitCode;
            Console.SetOut(writer);
            try {
                exitCode = Program.Main(args);
            }
            finally {
                // Restored in finally so later tests print to the real console even when Main
                // throws.
                Console.SetOut(console);
            }
            printed = writer.ToString();
            return exitCode;
        }

        // the error log of a conversion that must fail
        protected static String ErrorOf(String target, String input, String output, String infoFile = null) {
            String errLog;
            // true here goes with a failed conversion; the message comes back in errLog.
            Assert.True(Program.ConvertFile(target, input, output, infoFile, false, false, out errLog));
            return errLog;
        }
    }
}
