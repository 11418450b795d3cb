/*
 * Runs whole conversions through the command line into a per-test temp folder and checks the
 * rewritten config and the list of lines to fix. Each test writes an input config and calls
 * RunMain with a target model, the input, the output and an info path. It then compares the output
 * either line by line or as substrings joined with \n. Each entry in the list reads [ERROR] or
 * [INFO] (Line:n), then the original line and a resource message, and for renumbered values the
 * old and new value in brackets.
 */
using System;
using System.IO;
using System.Linq;
using WelvaRix.Properties;
using Xunit;

namespace WelvaRix.Tests {
    public class GarlatixSwitchTests : ConverterTest {
        // the converted config, and the lines to fix as the info file lists them
        private String ConvertConfig(String model, out String[] toFix, params String[] lines) {
            String printed;
            // Exit code 0 means the conversion ran even when it found lines to fix, since those go
            // only to the info file.
            Assert.Equal(0, RunMain(out printed, model, Write("config.txt", lines), PathOf("new.txt"), PathOf("info.txt")));
            // If no info file was written, an empty array stands for nothing to fix, so tests can
            // use Contains on it either way.
            toFix = File.Exists(PathOf("info.txt")) ? File.ReadAllLines(PathOf("info.txt")) : new String[0];
            return File.ReadAllText(PathOf("new.txt"));
        }

        [Fact]
        public void ConfigIsRewrittenForTheNewModelWithTheLinesToFixAndADebugLog() {
            String input = Write("config.txt",
                "!",
                "! Last Modified: 10:00:00 JST Mon Jan 01 2024",
                "! Default Configuration",
                "!",
                "password secret",
                "!",
                "service telnet-server",
                "!",
                "interface ge1",
                " mirror interface ge2 direction both",
                "!",
                "interface vlan0.1",
                " ip address 192.168.100.240/24",
                "!",
                "no mld snooping",
                "no mld snooping fast-leave",
                "end");
            String printed;

            // The extra debug argument also writes info_debug.txt beside the info file, with
            // CHANGE entries such as the interface renaming checked below, while info.txt keeps
            // only the lines to fix.
            Assert.Equal(0, RunMain(out printed, "SYLERIX2310", input, PathOf("new.txt"), PathOf("info.txt"), "debug"));

            String[] config = File.ReadAllLines(PathOf("new.txt"));
            Assert.Equal("!", config[0]);
            // The timestamp line is generated anew, so only its shape is checked: two spaces after
            // the bang, then time, a JST or UTC zone, weekday, month, day and year.
            Assert.Matches(@"^!  Last Modified: \d\d:\d\d:\d\d (JST|UTC) \w{3} \w{3} \d\d \d{4}$", config[1]);
            // Skip(2) leaves out the header. The Default Configuration comment and the password
            // line are gone, service telnet-server and no mld snooping are rewritten, ge ports
            // become port1.n and vlan0.1 becomes vlan1.
            Assert.Equal(new[] { "!", "telnet-server enable", "!", "interface port1.1", " mirror interface port1.2 direction both", "!",
                "interface vlan1", " ip address 192.168.100.240/24", "!",
                "ipv6 mld snooping disable", "no mld snooping fast-leave", "end" }, config.Skip(2));
            // The password line is the only entry in info.txt, and its Line:5 counts input lines
            // from 1.
            Assert.Equal(new[] { "[ERROR] (Line:5) password secret : " + Resources.MessageErrorInfoPassword }, File.ReadAllLines(PathOf("info.txt")));
            Assert.Contains("[CHANGE] (Line:9) interface ge1 -> interface port1.1", File.ReadAllLines(PathOf("info_debug.txt")));
        }

        [Fact]
        public void AccessListsAreRenumberedWithinTheNewModelsLimits() {
            String[] toFix;
            String[] names = Enumerable.Range(0, 1001).Select(i => "ip-access-list ipv6 name" + i + " permit any").ToArray();
            String config = ConvertConfig("SYLERIX2310", out toFix, new[] {
                "access-list 1300 permit 192.168.1.1",
                "access-list 2000 deny mac any any",
                "!",
                "interface ge1",
                " ip access-group 1300 in",
                " ip access-group 55 in",
                " mac access-group 2000 in",
                "!" }.Concat(names).ToArray());

            // Numbered list 1300 becomes 100 in the new syntax, and MAC list 2000 becomes 2101.
            Assert.Contains("\naccess-list 100 permit any host 192.168.1.1 any\naccess-list 2101 deny any any\n", config);
            // Both ip and mac access-group lines become plain access-group with the new numbers,
            // and the group 55 line, whose list is never defined, is missing from the block.
            Assert.Contains("\ninterface port1.1\n access-group 100 in\n access-group 2101 in\n!\n", config);
            // Named lists are numbered from 3001, so name0 takes 3001 and name999 takes 4000,
            // while name1000, which would need 4001, is left out with a limit error.
            Assert.Contains("\naccess-list 3001 permit any\n", config);
            Assert.Contains("\naccess-list 4000 permit any\n", config);
            Assert.DoesNotContain("name1000", config);
            Assert.Contains("[INFO] (Line:1) access-list 1300 permit 192.168.1.1 : " + Resources.MessageErrorInfoAccessListChange + " (1300->100)", toFix);
            // The two spaces after the line number keep the leading space of the interface
            // sub-command.
            Assert.Contains("[ERROR] (Line:6)  ip access-group 55 in : " + Resources.MessageErrorInfoAccessListUndefined, toFix);
            Assert.Contains("[INFO] (Line:9) ip-access-list ipv6 name0 permit any : " + Resources.MessageErrorInfoAccessListName + " (name0->3001)", toFix);
            Assert.Contains("[ERROR] (Line:1009) ip-access-list ipv6 name1000 permit any : " + Resources.MessageErrorInfoAccessListLimit, toFix);
        }

        [Fact]
        public void SettingsOfAggregatedPortsMoveToTheirLogicalInterface() {
            String[] toFix;
            // Both ge1 and ge2 join channel group 1 and carry access group 1, but only ge1 has a
            // QoS trust setting.
            String config = ConvertConfig("SYLERIX3100", out toFix,
                "access-list 1 permit any",
                "!",
                "interface ge1",
                " static-channel-group 1",
                " mls qos trust dscp",
                " ip access-group 1 in",
                "!",
                "interface ge2",
                " static-channel-group 1",
                " ip access-group 1 in",
                "!",
                "interface sa1",
                "!");

            // The access group moves from the member ports to sa1, while qos trust dscp is written
            // on both members and on sa1, so ge2 gains it too.
            Assert.Contains("\ninterface port1.1\n static-channel-group 1\n qos trust dscp\n!\ninterface port1.2\n static-channel-group 1\n qos trust dscp\n!\n"
                + "interface sa1\n access-group 1 in\n qos trust dscp\n!\n", config);
        }

        [Fact]
        public void ReservedMacAddressesAndLongAgeingTimesAreChanged() {
            // The reserved set includes one value that is not hex at all; allowed holds nearby
            // addresses that pass through.
            String[] reserved = { "0000.0000.0000", "0100.5e00.0000", "0100.5eff.ffff", "0180.c200.000f", "0180.c200.0020", "3333.0000.0001", "ffff.ffff.ffff", "zzzz.zzzz.zzzz" };
            String[] allowed = { "0100.5d00.0001", "0180.c200.0010", "0180.c200.0030", "00a0.de00.0001" };
            String[] toFix;
            String config = ConvertConfig("SWR2310", out toFix, new[] { "mac-address-table ageing-time 500 vlan 1", "mac-address-table ageing-time 400" }
                .Concat(reserved.Concat(allowed).Select(mac => "mac-address-table static " + mac + " forward ge3")).ToArray());

            // After the header, the six lines show ageing time 500 cut to 400 and 400 kept. Only
            // the allowed addresses remain, with ge3 written as port1.3.
            Assert.Equal(new[] { "mac-address-table ageing-time 400 vlan 1", "mac-address-table ageing-time 400" }
                .Concat(allowed.Select(mac => "mac-address-table static " + mac + " forward port1.3")), config.Split('\n').Skip(2).Take(6));
            // Reserved entries are reported on line i + 3 because the two ageing-time lines come
            // first, and only the changed ageing time gets an INFO line.
            Assert.Equal(new[] { "[INFO] (Line:1) mac-address-table ageing-time 500 vlan 1 : " + Resources.MessageErrorInfoMacAddressTableAgeingTime + " (500->400)" }
                .Concat(reserved.Select((mac, i) => String.Format("[ERROR] (Line:{0}) mac-address-table static {1} forward ge3 : {2}", i + 3, mac, Resources.MessageErrorInfoMacAddressTableStatic))), toFix);
        }

        /// <summary>
        /// Each row gives the model, the LED mode, whether that led-mode line survives, and what
        /// device-watch becomes, or null when it is deleted.
        /// </summary>
        [Theory]
        [InlineData("SYLERIX2310", "vlan", false, "terminal-watch enable")]
        [InlineData("SYLERIX3200", "poe", false, "terminal-watch enable")]
        [InlineData("SWP2", "vlan", true, null)]
        [InlineData("SWP2", "poe", false, null)]
        [InlineData("SWP2", "link-act", true, null)]
        public void LedModesAndDeviceWatchFollowTheNewModel(String model, String ledMode, bool ledModeKept, String deviceWatch) {
            String[] toFix;
            String config = ConvertConfig(model, out toFix, "led-mode default " + ledMode, "device-watch enable");

            Assert.Equal(ledModeKept, config.Contains("\nled-mode default " + ledMode + "\n"));
            Assert.Equal(ledModeKept == false, toFix.Contains("[ERROR] (Line:1) led-mode default " + ledMode + " : " + Resources.MessageErrorInfoLedModeDefault));
            if (deviceWatch == null) {
                Assert.DoesNotContain("watch", config);
                Assert.Contains("[INFO] (Line:2) device-watch enable : " + Resources.MessageErrorInfoDeleteCommand, toFix);
            }
            else {
                Assert.Contains("\n" + deviceWatch + "\n", config);
            }
        }

        [Fact]
        public void ConversionErrorsAreReported() {
            // One tab-indented line makes the whole conversion fail.
            String input = Write("tab.txt", "interface ge1", "\tno shutdown");
            Assert.Equal(Resources.MessageFailedConvertFile, ErrorOf("SWP2", input, PathOf("new.txt"), PathOf("info.txt")));
            Assert.Equal(Resources.MessageInputFileNotFound, ErrorOf("SWP2", PathOf("missing.txt"), PathOf("new.txt"), PathOf("info.txt")));

            input = Write("config.txt", "interface ge1");
            // The output path lies in a folder that does not exist, so writing fails.
            Assert.Equal(Resources.MessageOutputFileError, ErrorOf("SWP2", input, PathOf(Path.Combine("missing", "new.txt")), PathOf("info.txt")));
        }
    }
}
