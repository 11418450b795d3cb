/*
 * Converts master switch settings for SYLERIX2210 into a zip with one config per slave, then
 * checks the files inside. The settings come either as text commands or as a binary settings
 * archive. Text input starts a slave at each switch select line and applies the switch control
 * function set commands that follow it. Binary input is built here byte by byte by small helpers
 * that write fields most significant byte first, nest function records in L2MS slave entries and
 * nest those in an SLCF archive. For binary input, each expected error carries a byte position
 * before the error name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using WelvaRix.Properties;
using Xunit;

namespace WelvaRix.Tests {
    public class SlaveConfigTests : ConverterTest {
        private const String SET = "switch control function set ";

        private Dictionary<String, String> ReadZip(String zipFile) {
            using (ZipArchive zip = ZipFile.OpenRead(zipFile)) {
                // Each entry's text is keyed by its name inside the zip and read before the
                // archive is closed.
                return zip.Entries.ToDictionary(entry => entry.FullName, entry => new StreamReader(entry.Open()).ReadToEnd());
            }
        }

        private Dictionary<String, String> ConvertToZip(String input) {
            String printed;
            // No info file argument is passed for this target, since the output is the zip itself.
            Assert.Equal(0, RunMain(out printed, "SYLERIX2210", input, PathOf("out.zip")));
            return ReadZip(PathOf("out.zip"));
        }

        // the config of the one slave port1.1 that the lines set up
        private String SlaveConfig(params String[] lines) {
            // The one select line comes first, so every given line applies to port1.1.
            return ConvertToZip(Write("master.txt", new[] { "switch select port1.1" }.Concat(lines).ToArray()))["port1.1.txt"];
        }

        [Fact]
        public void MasterTextConfigGivesOneConfigPerSlave() {
            Dictionary<String, String> files = ConvertToZip(Write("master.txt",
                "!",
                SET + "led-brightness normal",
                "switch select port1.1",
                SET + "system-name slave-one",
                SET + "port-use 4 off",
                "  switch control function set   macaddress-aging-timer   1000",
                "!",
                "switch select 00:a0:de:00:00:01",
                SET + "led-brightness economy"));

            // Slave names give the file names, with the colons of a MAC address turned into
            // underscores, and the ordinal sort fixes their order.
            Assert.Equal(new[] { "00_a0_de_00_00_01.txt", "port1.1.txt" }, files.Keys.OrderBy(name => name, StringComparer.Ordinal));
            // The system-name setting becomes hostname, followed by a dns-client line that the
            // input never set.
            Assert.StartsWith("!\nhostname slave-one\n!\ndns-client enable\n", files["port1.1.txt"]);
            // Setting port-use 4 off becomes shutdown on port1.4.
            Assert.Contains("!\ninterface port1.4\n switchport mode access\n shutdown\n!\n", files["port1.1.txt"]);
            Assert.Contains("!\nmac-address-table ageing-time 634\n!\n", files["port1.1.txt"]);
            Assert.DoesNotContain("led-mode", files["port1.1.txt"]);
            Assert.DoesNotContain("hostname", files["00_a0_de_00_00_01.txt"]);
            // Economy brightness becomes led-mode default off, and the file ends with end.
            Assert.EndsWith("!\nled-mode default off\n!\nend\n", files["00_a0_de_00_00_01.txt"]);
        }

        [Fact]
        public void NoSettingsUndoWhatWasSet() {
            // Most settings are followed by their no form. vlan-id 2 20 is not, yet vlan 20 is
            // absent once the trunk join that used it is undone.
            String config = SlaveConfig(
                SET + "system-name gone",
                "no " + SET + "system-name",
                SET + "port-speed 5 100-fdx",
                "no " + SET + "port-speed 5",
                SET + "vlan-id 2 20",
                SET + "vlan-port-mode 6 trunk",
                SET + "vlan-trunk 6 2 join",
                "no " + SET + "vlan-trunk 6 2",
                SET + "mirroring-use on",
                SET + "mirroring-dest 8",
                SET + "mirroring-src-rx 1 on",
                "no " + SET + "mirroring-use",
                SET + "macaddress-aging-timer 300",
                "no " + SET + "macaddress-aging-timer");

            Assert.DoesNotContain("hostname", config);
            Assert.DoesNotContain("speed-duplex", config);
            // Port 6 stays in trunk mode after its only trunk VLAN is removed, leaving just native
            // vlan none.
            Assert.Contains("!\ninterface port1.6\n switchport mode trunk\n switchport trunk native vlan none\n no shutdown\n!\n", config);
            Assert.DoesNotContain("vlan 20", config);
            // Undoing mirroring-use also removes the mirror lines that dest and src set up.
            Assert.DoesNotContain("mirror", config);
            Assert.DoesNotContain("ageing-time", config);
        }

        [Fact]
        public void VlanPortModesUseTheRegisteredVlanIds() {
            // Setting vlan-id maps an index to an ID, here 2 to 10 and 3 to 30, and ports then
            // refer to indexes. Index 1, never registered, comes out as VLAN 1.
            String config = SlaveConfig(
                SET + "vlan-id 2 10",
                SET + "vlan-id 3 30",
                SET + "vlan-port-mode 1 access",
                SET + "vlan-access 1 2",
                SET + "vlan-port-mode 2 trunk",
                SET + "vlan-trunk 2 3 join",
                SET + "vlan-trunk 2 1 join",
                SET + "vlan-port-mode 3 hybrid",
                SET + "vlan-access 3 3",
                SET + "vlan-trunk 3 2 join");

            // Only registered IDs get a database entry, named VLAN plus the ID padded to four
            // digits.
            Assert.Contains("!\nvlan database\n vlan 10 name VLAN0010\n vlan 30 name VLAN0030\n!\n", config);
            Assert.Contains("!\ninterface port1.1\n switchport mode access\n switchport access vlan 10\n no shutdown\n!\n", config);
            // Port 2 joined index 3 before index 1 yet lists VLAN 1 before 30, and a trunk port
            // with no access VLAN gets native vlan none.
            Assert.Contains("!\ninterface port1.2\n switchport mode trunk\n switchport trunk allowed vlan add 1\n switchport trunk allowed vlan add 30\n"
                + " switchport trunk native vlan none\n no shutdown\n!\n", config);
            // Hybrid becomes trunk mode, with its access index as the native VLAN (30) and its
            // trunk index as an allowed VLAN (10).
            Assert.Contains("!\ninterface port1.3\n switchport mode trunk\n switchport trunk allowed vlan add 10\n switchport trunk native vlan 30\n no shutdown\n!\n", config);
            // Each registered ID also gets an empty interface vlan block.
            Assert.Contains("!\ninterface vlan10\n!\ninterface vlan30\n!\n", config);
        }

        [Fact]
        public void MirroringGoesOnTheDestinationPortWithEachDirection() {
            String config = SlaveConfig(
                SET + "mirroring-use on",
                SET + "mirroring-dest 8",
                SET + "mirroring-src-rx 1 on",
                SET + "mirroring-src-tx 2 on",
                SET + "mirroring-src-rx 3 on",
                SET + "mirroring-src-tx 3 on");

            // All mirror lines go on destination port 8: rx alone gives receive, tx alone gives
            // transmit, and both on port 3 give both.
            Assert.Contains("!\ninterface port1.8\n switchport mode access\n mirror interface port1.1 direction receive\n"
                + " mirror interface port1.2 direction transmit\n mirror interface port1.3 direction both\n no shutdown\n!\n", config);
        }

        [Fact]
        public void TextInputErrorsAreReported() {
            String printed;
            // A missing input file exits with 1 and prints only the not-found message.
            Assert.Equal(1, RunMain(out printed, "SYLERIX2210", PathOf("missing.txt"), PathOf("out.zip")));
            Assert.Equal(Resources.MessageInputFileNotFound, printed.Trim());

            // An unknown target prints usage rather than the not-found message, even though the
            // input is missing too.
            Assert.Equal(1, RunMain(out printed, "SYLERIX2211", PathOf("missing.txt"), PathOf("out.zip")));
            Assert.StartsWith("Usage:", printed);

            String tab = Write("tab.txt", "switch select port1.1", "\t" + SET + "port-use 1 on");
            // One tab-indented line fails the whole conversion.
            Assert.Equal(Resources.MessageFailedConvertFile, ErrorOf("SYLERIX2210", tab, PathOf("out.zip")));

            String noSlave = Write("noslave.txt", "!", SET + "port-use 1 on", "hostname master");
            // Settings with no switch select line leave no slave to convert.
            Assert.Equal(Resources.MessageNoConvertData, ErrorOf("SYLERIX2210", noSlave, PathOf("out.zip")));

            // a slave config that can't be written: its name points into a folder that isn't there
            String badName = Write("badname.txt", "switch select no/such/folder", SET + "port-use 1 on");
            Assert.Equal(Resources.MessageOutputFileError, ErrorOf("SYLERIX2210", badName, PathOf("out.zip")));
            // Failing on one slave file leaves no zip behind.
            Assert.False(File.Exists(PathOf("out.zip")));

            // a zip that can't be written: its folder isn't there
            String master = Write("master.txt", "switch select port1.1", SET + "port-use 1 on");
            // This case is checked through the exit code and printed message of the command line
            // rather than through ErrorOf.
            Assert.Equal(1, RunMain(out printed, "SYLERIX2210", master, PathOf("no/such/folder/out.zip")));
            Assert.Equal(Resources.MessageOutputFileError, printed.Trim());
        }

        // a function record: id, parameter type, parameter size, then the parameters
        private static byte[] Function(int id, int type, int size, params byte[][] parameters) {
            // Between the type and the size goes the count of parameters, and two zero bytes close
            // the 12-byte head before the parameter bytes.
            return Bytes(Long(id), Short(type), Short(parameters.Length), Short(size), Short(0)).Concat(parameters.SelectMany(p => p)).ToArray();
        }

        // an L2MS file: header with its version, slave information, then the function records
        private static byte[] L2ms(int version, int kind, int method, byte[] information, params byte[][] functions) {
            // The layout by offset is L2MS at 0, version at 4, eight zero bytes, kind at 16,
            // method at 17, information length at 18 and information from 20, followed by the
            // function records.
            return Bytes(Encoding.ASCII.GetBytes("L2MS"), Long(version), new byte[8], new byte[] { (byte)kind, (byte)method }, Short(information.Length), information)
                .Concat(functions.SelectMany(f => f)).ToArray();
        }

        // an SLCF archive: 16-byte header, then each entry with its size
        private static byte[] Archive(params byte[][] entries) {
            // Each entry is preceded by its 4-byte length, so the first entry starts at offset 20.
            return Bytes(Encoding.ASCII.GetBytes("SLCF"), new byte[12]).Concat(entries.SelectMany(e => Long(e.Length).Concat(e))).ToArray();
        }

        private static byte[] Long(int value) {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static byte[] Short(int value) {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        private static byte[] Bytes(params byte[][] parts) {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>
        /// Builds a port-use record with type 2 and size 8, holding the port and the value as two
        /// 4-byte fields.
        /// </summary>
        private static byte[] PortUse(int port, int value) {
            return Function(514, 2, 8, Bytes(Long(port), Long(value)));
        }

        [Fact]
        public void BinarySettingsGiveOneConfigPerSlaveNamedByMacAddressOrRoute() {
            // Method 0 names the slave by its first six information bytes, giving
            // 00_a0_de_11_22_33, and the zero-padded 64-byte text record comes out as hostname
            // macslave. The last record carries two 12-byte parameters in one function.
            byte[] byMacAddress = L2ms(0, 0, 0, new byte[] { 0x00, 0xa0, 0xde, 0x11, 0x22, 0x33, 0, 0 },
                Function(262, 4, 64, Encoding.ASCII.GetBytes("macslave").Concat(new byte[56]).ToArray()),
                Function(513, 2, 8, Bytes(Long(5), Long(5))),
                Function(1026, 2, 8, Bytes(Long(2), Long(1))),
                Function(1028, 3, 12, Bytes(Long(2), Long(1), Long(1)), Bytes(Long(2), Long(3), Long(1))));
            // stack port 3 of unit 2, then port 5, LAN 1 port 4 and tunnel 7
            byte[] byRoute = L2ms(0, 0, 1, new byte[] { 3, 1, 0, 2, 5, 0, 0, 0, 4, 2, 0, 1, 0, 3, 0, 7 }, PortUse(7, 0));
            // Version 1 with method 1 takes a 32-byte information block and yields the name
            // port1.1-2.
            byte[] byRouteVersion1 = L2ms(1, 0, 1, new byte[] { 1, 2 }.Concat(new byte[30]).ToArray(), PortUse(9, 1));
            // An L2CF entry is not a slave and yields no file of its own.
            byte[] config = Bytes(Encoding.ASCII.GetBytes("L2CF"), new byte[4]);
            String input = PathOf("settings.bin");
            File.WriteAllBytes(input, Archive(config, byMacAddress, byRoute, byRouteVersion1));

            Dictionary<String, String> files = ConvertToZip(input);

            Assert.Equal(new[] { "00_a0_de_11_22_33.txt", "port1.1-2.txt", "port2.3-5-lan1_4-tn7.txt" }, files.Keys.OrderBy(name => name, StringComparer.Ordinal));
            Assert.StartsWith("!\nhostname macslave\n", files["00_a0_de_11_22_33.txt"]);
            Assert.Contains("!\ninterface port1.2\n switchport mode trunk\n switchport trunk allowed vlan add 1\n switchport trunk allowed vlan add 3\n", files["00_a0_de_11_22_33.txt"]);
            Assert.Contains("!\ninterface port1.5\n speed-duplex 100-full\n", files["00_a0_de_11_22_33.txt"]);
            // A port-use value of 0 gives shutdown and 1 gives no shutdown, as this and the next
            // assert show.
            Assert.Contains("!\ninterface port1.7\n switchport mode access\n shutdown\n!\n", files["port2.3-5-lan1_4-tn7.txt"]);
            Assert.Contains("!\ninterface port1.9\n switchport mode access\n no shutdown\n!\n", files["port1.1-2.txt"]);
        }

        [Fact]
        public void BadBinarySettingsAreReported() {
            // A valid slave entry, reused whole or cut short below.
            byte[] slave = L2ms(0, 0, 0, new byte[8], PortUse(1, 1));
            // Each key is the whole error log expected, a number then the error name. Traced
            // through the helpers, the number is the offset of the field at fault: 0 for a bad
            // archive tag, and 20, where the first entry starts, for a non-slave tag or an entry
            // cut one byte short. It is 38 = 20 + 18 for an information length running past its
            // 24-byte entry, and 16, 18 and 32 for the kind, information length and function type
            // of a bare L2MS file. It is 48 = 40 + 8 where only four of eight parameter bytes are
            // given.
            Dictionary<String, byte[]> inputs = new Dictionary<String, byte[]> {
                ["0:Error(Incorrect File Identifer)"] = Bytes(Encoding.ASCII.GetBytes("XXXX"), new byte[12]),
                ["20:Error(Incorrect File Identifer)"] = Archive(Bytes(Encoding.ASCII.GetBytes("ABCD"), new byte[4])),
                ["20:Error(Slave Size Over)"] = Archive(slave).Take(16 + 4 + slave.Length - 1).ToArray(),
                // information that runs past the end of its entry, though not of the file
                ["38:Error(Slave Infomation Size Over)"] = Archive(slave.Take(24).ToArray(), Bytes(Encoding.ASCII.GetBytes("L2CF"), new byte[4])),
                ["16:Error(Incorrect Slave Kind)"] = L2ms(0, 2, 0, new byte[8], PortUse(1, 1)),
                ["18:Error(Incorrect MAC Address Size)"] = L2ms(0, 0, 0, new byte[4], PortUse(1, 1)),
                ["18:Error(Incorrect Route Size)"] = L2ms(0, 0, 1, new byte[6], PortUse(1, 1)),
                ["32:Error(Incorrect Type2 FunctionID Type)"] = L2ms(0, 0, 0, new byte[8], Function(514, 1, 8, new byte[8])),
                ["48:Error(Function Infomation Data Shortage)"] = L2ms(0, 0, 0, new byte[8], Function(514, 2, 8, new byte[4])),
            };
            foreach (KeyValuePair<String, byte[]> input in inputs) {
                File.WriteAllBytes(PathOf("settings.bin"), input.Value);
                // The same file is rewritten for each case, so every case runs on its own input.
                Assert.Equal(input.Key, ErrorOf("SYLERIX2210", PathOf("settings.bin"), PathOf("out.zip")));
            }
            // A missing binary input reports not-found just as text input does.
            Assert.Equal(Resources.MessageInputFileNotFound, ErrorOf("SYLERIX2210", PathOf("missing.bin"), PathOf("out.zip")));
        }
    }
}
