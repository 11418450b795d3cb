/*
 * Holds one switch configuration in memory, fills it from text command lines or from a binary
 * record table, and writes it out as a text configuration file. AnalyzeText and AnalyzeTextNo
 * match a command prefix, parse the arguments into numbers and hand them to private Set methods.
 * AnalyzeBin walks fixed-size function headers, checks each record's parameter layout with a
 * CheckType method and calls the same Set methods, so both inputs share one validation path. Each
 * Set method checks its arguments and returns without a message when they are out of range. The
 * nested InterfacePort objects, the register-to-VLAN table and the global fields hold the state,
 * with null meaning not configured, and OutputConfigFile reads that state afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WelvaRix
{
    /// <summary>
    /// Used in two phases: construct it with an output name, feed it any number of Analyze calls,
    /// then call OutputConfigFile. The Analyze calls mutate shared fields, so a later call for the
    /// same setting overwrites an earlier one.
    /// </summary>
    class ConfigDataManagement
    {
        /// <summary>
        /// Holds the layout offsets for the binary table, the accepted range of each setting, the
        /// function IDs AnalyzeBin switches on, and the selector that lets several on/off port
        /// commands share one parser.
        /// </summary>
        public static class Constants
        {
            // funcinfoデータオフセット
            public const int FUNCINFO_OFFSET_FUNCID = 0;
            /// <summary>
            /// Each function header holds the ID at byte 0, then the parameter type, the parameter
            /// count and the per-parameter size at bytes 4, 6 and 8. The type number decides which
            /// CheckType method applies.
            /// </summary>
            public const int FUNCINFO_OFFSET_PARAMTYPE = 4;
            public const int FUNCINFO_OFFSET_PARAMNUM = 6;
            public const int FUNCINFO_OFFSET_PARAMSIZE = 8;
            /// <summary>
            /// Length of one function header. AnalyzeBin moves past it before reading the
            /// parameters, which then take paramNum times paramSize bytes. For example, a header at
            /// offset 0 with 3 parameters of size 8 puts the parameters at bytes 12 to 35 and the
            /// next header at 36.
            /// </summary>
            public const int FUNCINFO_SIZE = 12;

            // paramデータオフセット
            public const int PARAMINFO_TYPE1_OFFSET_VALUE = 0;
            /// <summary>
            /// Type 2 parameters carry an index, such as a port or register number, at byte 0 and
            /// its value at byte 4.
            /// </summary>
            public const int PARAMINFO_TYPE2_OFFSET_INDEX0 = 0;
            public const int PARAMINFO_TYPE2_OFFSET_VALUE = 4;
            /// <summary>
            /// Type 3 parameters carry two indices and then a value. They serve the trunk and
            /// multiple-VLAN membership records.
            /// </summary>
            public const int PARAMINFO_TYPE3_OFFSET_INDEX0 = 0;
            public const int PARAMINFO_TYPE3_OFFSET_INDEX1 = 4;
            public const int PARAMINFO_TYPE3_OFFSET_VALUE = 8;
            public const int PARAMINFO_TYPE4_OFFSET_STRING = 0;
            /// <summary>
            /// CheckType1, CheckType2 and CheckType3 require paramSize to equal these exact sizes.
            /// Type 4 has no size check; GetType4String only caps its read at 64 bytes.
            /// </summary>
            public const int PARAMINFO_TYPE1_SIZE = 4;
            public const int PARAMINFO_TYPE2_SIZE = 8;
            public const int PARAMINFO_TYPE3_SIZE = 12;
            public const int PARAMINFO_TYPE4_SIZE = 64;

            // 各設定値の数値
            public const int SYSTEMNAME_LENGTH_MIN = 1;
            /// <summary>
            /// SetSystemName accepts a 64-character name but shortens it to 63 characters, and
            /// rejects longer names.
            /// </summary>
            public const int SYSTEMNAME_LENGTH_MAX = 64;
            public const int PORT_NUM_MIN = 1;
            /// <summary>
            /// Commands and records number ports 1 to 24. They are stored at indices 0 to 23 of
            /// myInterfacePort and of the mirroring arrays.
            /// </summary>
            public const int PORT_NUM_MAX = 24;
            public const int SPEED_DUPLEX_MIN = 1;
            /// <summary>
            /// AnalyzeTextPortSpeed produces speed codes 1 to 6 from auto, 10-hdx, 10-fdx, 100-hdx,
            /// 100-fdx and 1000-fdx. OutputConfigFile maps them back to text.
            /// </summary>
            public const int SPEED_DUPLEX_MAX = 6;
            public const int AGING_TIME_MIN = 10;
            /// <summary>
            /// Accepted aging time range. A value inside it that is above AGING_TIME_CONVERT_MAX is
            /// clamped to that limit rather than rejected.
            /// </summary>
            public const int AGING_TIME_MAX = 64800;
            public const int AGING_TIME_CONVERT_MAX = 634;
            public const int VLAN_MODE_MIN = 0;
            /// <summary>
            /// Mode numbers match InterfacePort.VLAN_PORT_MODE: 0 access, 1 trunk, 2 hybrid.
            /// </summary>
            public const int VLAN_MODE_MAX = 2;
            public const int VLAN_REGISTER_NUM_MIN = 1;
            /// <summary>
            /// Number of VLAN registers. A register number n from input is stored as index n-1 and
            /// looked up in myVlanId to get the actual VLAN ID.
            /// </summary>
            public const int VLAN_REGISTER_NUM_MAX = 256;
            public const int VLANID_MIN = 1;
            /// <summary>
            /// Range for the VLAN ID stored in a register.
            /// </summary>
            public const int VLANID_MAX = 4094;
            /// <summary>
            /// Remark values written after remark dscp when the port's QoS type is AF, chosen by
            /// class 1 to 4.
            /// </summary>
            public const int REMARK_AF_CLASS1 = 12;
            public const int REMARK_AF_CLASS2 = 20;
            public const int REMARK_AF_CLASS3 = 28;
            public const int REMARK_AF_CLASS4 = 36;
            /// <summary>
            /// Remark values for type CS, chosen by class in the same way.
            /// </summary>
            public const int REMARK_CS_CLASS1 = 0;
            public const int REMARK_CS_CLASS2 = 8;
            public const int REMARK_CS_CLASS3 = 16;
            public const int REMARK_CS_CLASS4 = 24;
            /// <summary>
            /// On/off encoding shared by the text parsers and the binary records. The setters
            /// ignore any other number, so a record value of 2 changes nothing.
            /// </summary>
            public const int MODE_OFF = 0;
            public const int MODE_ON = 1;

            // 各種設定のID
            public const int FUNCID_SYSTEM_NAME = 262;
            /// <summary>
            /// Function IDs matched against the first header field in AnalyzeBin. An ID not listed
            /// here is skipped over without an error.
            /// </summary>
            public const int FUNCID_LED_BRIGHTNESS = 264;
            public const int FUNCID_PORT_SPEED = 513;
            public const int FUNCID_PORT_USE = 514;
            public const int FUNCID_PORT_AUTO_CROSSOVER = 515;
            public const int FUNCID_PORT_FLOW_CONTROL = 517;
            public const int FUNCID_PORT_BLOCKING_CONTROL_PACKET = 519;
            public const int FUNCID_PORT_BLOCKING_DATA_PACKET = 520;
            public const int FUNCID_MACADDRESS_AGING = 769;
            public const int FUNCID_MACADDRESS_AGING_TIMER = 770;
            public const int FUNCID_VLAN_ID = 1025;
            public const int FUNCID_VLAN_PORT_MODE = 1026;
            public const int FUNCID_VLAN_ACCESS = 1027;
            public const int FUNCID_VLAN_TRUNK = 1028;
            public const int FUNCID_VLAN_MULTIPLE_USE = 1029;
            public const int FUNCID_VLAN_MULTIPLE = 1030;
            public const int FUNCID_QOS_DSCP_REMARK_TYPE = 1281;
            public const int FUNCID_QOS_DSCP_REMARK_CLASS = 1282;
            public const int FUNCID_MIRRORING_USE = 1537;
            public const int FUNCID_MIRRORING_DEST = 1538;
            public const int FUNCID_MIRRORING_SRC_RX = 1539;
            public const int FUNCID_MIRRORING_SRC_TX = 1540;
            public const int FUNCID_LOOPDETECT_PORT_USE = 2053;
            public const int FUNCID_POE_CLASS = 2305;

            // ポート機能種別
            public enum PORT_ONOFF_FUNCTION
            {
                /// <summary>
                /// Selects which per-port field AnalyzeTextPortOnOff sets or AnalyzeNoTextPort
                /// clears. Only AnalyzeNoTextPort has a case for PORT_SPEED; AnalyzeTextPortOnOff
                /// lets it fall to its default branch.
                /// </summary>
                PORT_SPEED = 0,
                PORT_USE = 1,
                PORT_AUTO_CORSSOVER = 2,
                PORT_FLOW_CONTROL = 3,
                PORT_BLOCKING_CONTROL_PACKET = 4,
                PORT_BLOCKING_DATA_PACKET = 5,
                PORT_LOOPDETECT_USE = 6,
            };
        }

        /// <summary>
        /// Per-port settings. OutputConfigFile treats a null nullable member as not configured and
        /// either omits its line or writes a default. QoS type and class are not nullable; they
        /// start at OFF instead.
        /// </summary>
        class InterfacePort
        {
            /// <summary>
            /// Numbers match VLAN_MODE_MIN to VLAN_MODE_MAX and the mode codes carried in binary
            /// records.
            /// </summary>
            public enum VLAN_PORT_MODE
            {
                MODE_ACCESS = 0,
                MODE_TRUNK = 1,
                MODE_HYBRID = 2,
            }
            /// <summary>
            /// QOS_TYPE_MIN and QOS_TYPE_MAX are aliases of existing values and act only as bounds.
            /// An int cast from a binary record may hold any number, so SetQosDscpRemarkType
            /// compares against them.
            /// </summary>
            public enum QOS_DSCP_REMARK_TYPE
            {
                QOS_TYPE_OFF = 0,
                QOS_TYPE_AF = 1,
                QOS_TYPE_CS = 2,
                QOS_TYPE_MIN = 0,
                QOS_TYPE_MAX = 2,
            }
            /// <summary>
            /// The class picks the remark value together with the type. OFF on either the type or
            /// the class suppresses the port's QoS output.
            /// </summary>
            public enum QOS_DSCP_REMARK_CLASS
            {
                QOS_CLASS_OFF = 0,
                QOS_CLASS_CLASS1 = 1,
                QOS_CLASS_CLASS2 = 2,
                QOS_CLASS_CLASS3 = 3,
                QOS_CLASS_CLASS4 = 4,
                QOS_CLASS_MIN = 0,
                QOS_CLASS_MAX = 4,
            }
            /// <summary>
            /// POE_CLASS_MIN refers to POE_CLASS_NONE, which is declared after it; C# allows this.
            /// The text parser produces only none, class3 and class4, while binary records can set
            /// any value from 0 to 4.
            /// </summary>
            public enum POE_CLASS
            {
                POE_CLASS_MIN = POE_CLASS_NONE,
                POE_CLASS_NONE = 0,
                POE_CLASS_CLASS1 = 1,
                POE_CLASS_CLASS2 = 2,
                POE_CLASS_CLASS3 = 3,
                POE_CLASS_CLASS4 = 4,
                POE_CLASS_MAX = POE_CLASS_CLASS4,
            }

            /// <summary>
            /// Each port starts on register index 0, which myVlanId maps to VLAN 1 until that
            /// register changes. The trunk and multiple lists start empty and QoS starts off; every
            /// other nullable member starts null.
            /// </summary>
            public InterfacePort()
            {
                myVlanAccess = 0;
                myVlanTrunkList = new List<int>();
                myVlanMultipleList = new List<int>();
                myQosType = QOS_DSCP_REMARK_TYPE.QOS_TYPE_OFF;
                myQosClass = QOS_DSCP_REMARK_CLASS.QOS_CLASS_OFF;
            }

            /// <summary>
            /// Speed code 1 to 6; see SPEED_DUPLEX_MIN.
            /// </summary>
            public int? myPortSpeed { get; set; }
            /// <summary>
            /// True means the port is shut down. SetPortUse stores true when the enable value is
            /// MODE_OFF.
            /// </summary>
            public bool? myPortShutdown { get; set; }
            public bool? myPortAutoCrossover { get; set; }
            public bool? myPortFlowControl { get; set; }
            public bool? myPortBlockingControlPacket { get; set; }
            public bool? myPortBlockingDataPacket { get; set; }
            /// <summary>
            /// When this is null, OutputConfigFile writes the port as access mode, but that mode
            /// line alone does not cause the port block to be written.
            /// </summary>
            public VLAN_PORT_MODE? myVlanPortMode { get; set; }
            /// <summary>
            /// Zero-based VLAN register index, not a VLAN ID. OutputConfigFile reads myVlanId at
            /// this index; where it needs a value, it treats null as index 0.
            /// </summary>
            public int? myVlanAccess { get; set; }
            /// <summary>
            /// Zero-based register indices, kept free of duplicates. OutputConfigFile sorts this
            /// list in place.
            /// </summary>
            public List<int> myVlanTrunkList { get; set; }
            /// <summary>
            /// Multiple-VLAN numbers as received, not shifted to zero-based, kept free of
            /// duplicates.
            /// </summary>
            public List<int> myVlanMultipleList { get; set; }
            public bool? myLoopDetectUse { get; set; } // loop-detect
            /// <summary>
            /// QoS output happens only when this and myQosClass are both not OFF.
            /// </summary>
            public QOS_DSCP_REMARK_TYPE myQosType { get; set; }
            public QOS_DSCP_REMARK_CLASS myQosClass { get; set; }
            /// <summary>
            /// Only the none value, POE_CLASS_MIN, produces an output line.
            /// </summary>
            public POE_CLASS? myPoeClass { get; set; }
        }

        /// <summary>
        /// Creates all 24 ports and all 256 registers up front, so every index that passes the
        /// constant range checks is valid. filename becomes the output name; OutputConfigFile
        /// appends .txt to it.
        /// </summary>
        public ConfigDataManagement(string filename)
        {
            myFileName = filename;
            myErrLog = "";
            // Every port object is allocated here, which lets the setters index the array
            // directly.
            myInterfacePort = new InterfacePort[Constants.PORT_NUM_MAX];
            for (int i = 0; i < Constants.PORT_NUM_MAX; i++)
            {
                myInterfacePort[i] = new InterfacePort();
            }
            // Register n starts out holding VLAN ID n. Register 1 therefore maps to VLAN 1, which
            // OutputConfigFile leaves out of the VLAN database and out of the per-port VLAN lines.
            myVlanId = new int[Constants.VLAN_REGISTER_NUM_MAX];
            for (int i = 0; i < Constants.VLAN_REGISTER_NUM_MAX; i++)
            {
                myVlanId[i] = i + 1;
            }
            // Mirroring source flags start false for every port. They are consulted only while
            // writing the block of the port named by myMirroringDest.
            myMirroringSrcRx = new bool[Constants.PORT_NUM_MAX];
            myMirroringSrcTx = new bool[Constants.PORT_NUM_MAX];
        }

        /// <summary>
        /// Becomes true on any AnalyzeText call, or on any binary record that passes the length
        /// check, and nothing sets it back to false.
        /// </summary>
        public bool IsOutput()
        {
            return myOutput;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison with the name given to the constructor.
        /// </summary>
        public bool CheckFileName(string filename)
        {
            if (myFileName != filename)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holds only the most recent error. Each CheckType failure, data shortage or write failure
        /// overwrites it; the text parsers never write to it.
        /// </summary>
        public string GetErrLog()
        {
            return myErrLog;
        }

        /// <summary>
        /// Rejects a name that has any character outside letters, digits, underscore and hyphen, or
        /// whose length falls outside 1 to 64. On rejection the previous name stays in place.
        /// </summary>
        private void SetSystemName(string str)
        {
            // The pattern matches any single disallowed character, so one space or dot anywhere
            // rejects the whole name. An empty string has no match and falls through to the length
            // check, which rejects it.
            if (Regex.IsMatch(str, "[^a-zA-Z0-9_-]"))
            {
                return;
            }
            if (str.Length < Constants.SYSTEMNAME_LENGTH_MIN)
            {
                return;
            }
            if (str.Length > Constants.SYSTEMNAME_LENGTH_MAX)
            {
                return;
            }
            // A name of exactly 64 characters is cut to its first 63, so it loses its last
            // character. A 63-character name passes unchanged.
            if (str.Length == Constants.SYSTEMNAME_LENGTH_MAX)
            {
                str = str.Substring(0, (Constants.SYSTEMNAME_LENGTH_MAX-1));
            }
            mySystemName = str;
        }

        /// <summary>
        /// MODE_OFF stores true and MODE_ON stores false. OutputConfigFile writes true as led-mode
        /// default link-act and false as off, so the text value normal ends as link-act.
        /// </summary>
        private void SetLedBrightness(int val)
        {
            if ((val == Constants.MODE_OFF) || (val == Constants.MODE_ON))
            {
                myLedBrightness = ((val == Constants.MODE_OFF) ? true : false);
            }
        }

        /// <summary>
        /// Takes a 1-based port and a speed code from 1 to 6. If either is out of range, the
        /// request is dropped.
        /// </summary>
        private void SetPortSpeed(int port, int speed)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (speed < Constants.SPEED_DUPLEX_MIN)
            {
                return;
            }
            if (speed > Constants.SPEED_DUPLEX_MAX)
            {
                return;
            }
            // Converts the 1-based port to the array index, so port 1 becomes index 0.
            port -= 1;
            myInterfacePort[port].myPortSpeed = speed;
        }

        /// <summary>
        /// Binary records cast any int to POE_CLASS, so these bound checks are what keep values
        /// outside 0 to 4 out.
        /// </summary>
        private void SetPoeClass(int port, InterfacePort.POE_CLASS value)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (value < InterfacePort.POE_CLASS.POE_CLASS_MIN)
            {
                return;
            }
            if (value > InterfacePort.POE_CLASS.POE_CLASS_MAX)
            {
                return;
            }
            port -= 1;
            myInterfacePort[port].myPoeClass = value;
        }

        /// <summary>
        /// MODE_OFF marks the port as shut down and MODE_ON marks it as not shut down. Any other
        /// value leaves the field untouched.
        /// </summary>
        private void SetPortUse(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myPortShutdown = ((enable == Constants.MODE_OFF) ? true : false);
            }
        }

        /// <summary>
        /// The port on/off setters from here on share one pattern. They check the 1-based port
        /// range, then store true for MODE_ON and false for MODE_OFF, and ignore anything else.
        /// </summary>
        private void SetPortAutoCrossover(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myPortAutoCrossover = ((enable == Constants.MODE_OFF) ? false : true);
            }
        }

        private void SetPortFlowControl(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myPortFlowControl = ((enable == Constants.MODE_OFF) ? false : true);
            }
        }

        /// <summary>
        /// Sets the blocking-control-packet flag, which OutputConfigFile writes as l2ms filter.
        /// </summary>
        private void SetPortL2msFilter(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myPortBlockingControlPacket = ((enable == Constants.MODE_OFF) ? false : true);
            }
        }

        /// <summary>
        /// Sets the blocking-data-packet flag, which OutputConfigFile writes as non-l2ms filter.
        /// </summary>
        private void SetPortNonL2msFilter(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myPortBlockingDataPacket = ((enable == Constants.MODE_OFF) ? false : true);
            }
        }

        /// <summary>
        /// On stores true, which is written as mac-address-table learning enable; off stores false.
        /// </summary>
        private void SetMacaddressAging(int enable)
        {
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                myMacAddressAging = ((enable == Constants.MODE_OFF) ? false : true);
            }
        }

        /// <summary>
        /// Accepts 10 to 64800 and stores the smaller of the time and 634. For example, 300 stays
        /// 300 and 5000 becomes 634, while 5 or 70000 leave the previous value in place.
        /// </summary>
        private void SetMacaddressAgingTimer(int time)
        {
            if (time < Constants.AGING_TIME_MIN)
            {
                return;
            }
            if (time > Constants.AGING_TIME_MAX)
            {
                return;
            }
            if (time > Constants.AGING_TIME_CONVERT_MAX)
            {
                time = Constants.AGING_TIME_CONVERT_MAX;
            }
            myMacAddressAgingTimer = time;
        }

        /// <summary>
        /// Assigns a VLAN ID to a 1-based register, for example register 2 set to 100 stores 100 at
        /// myVlanId[1]. Ports store register indices rather than IDs, so every port that refers to
        /// the register picks up the new ID at output time.
        /// </summary>
        private void SetVlanId(int vlan_register_num, int vid)
        {
            if (vlan_register_num < Constants.VLAN_REGISTER_NUM_MIN)
            {
                return;
            }
            if (vlan_register_num > Constants.VLAN_REGISTER_NUM_MAX)
            {
                return;
            }
            if (vid < Constants.VLANID_MIN)
            {
                return;
            }
            if (vid > Constants.VLANID_MAX)
            {
                return;
            }
            vlan_register_num -= 1;
            // No check is made against the other registers, so two registers can hold the same
            // VLAN ID. Output deduplicates by ID.
            myVlanId[vlan_register_num] = vid;
        }

        /// <summary>
        /// The mode is range-checked against the numeric VLAN_MODE constants, then the switch maps
        /// the number onto the enum.
        /// </summary>
        private void SetVlanPortMode(int port, int mode)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (mode < Constants.VLAN_MODE_MIN)
            {
                return;
            }
            if (mode > Constants.VLAN_MODE_MAX)
            {
                return;
            }
            port -= 1;
            switch (mode)
            {
                case (int)InterfacePort.VLAN_PORT_MODE.MODE_ACCESS:
                    myInterfacePort[port].myVlanPortMode = InterfacePort.VLAN_PORT_MODE.MODE_ACCESS;
                    break;
                case (int)InterfacePort.VLAN_PORT_MODE.MODE_TRUNK:
                    myInterfacePort[port].myVlanPortMode = InterfacePort.VLAN_PORT_MODE.MODE_TRUNK;
                    break;
                case (int)InterfacePort.VLAN_PORT_MODE.MODE_HYBRID:
                    myInterfacePort[port].myVlanPortMode = InterfacePort.VLAN_PORT_MODE.MODE_HYBRID;
                    break;
                default:
                    myInterfacePort[port].myVlanPortMode = InterfacePort.VLAN_PORT_MODE.MODE_ACCESS;
                    break;
            }
        }

        /// <summary>
        /// Stores the zero-based register index, not the VLAN ID. For example, port 5 with register
        /// 2 puts 1 into port index 4.
        /// </summary>
        private void SetVlanAccess(int port, int vlan_register_num)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (vlan_register_num < Constants.VLAN_REGISTER_NUM_MIN)
            {
                return;
            }
            if (vlan_register_num > Constants.VLAN_REGISTER_NUM_MAX)
            {
                return;
            }
            port -= 1;
            vlan_register_num -= 1;
            myInterfacePort[port].myVlanAccess = vlan_register_num;
        }

        /// <summary>
        /// Joins or leaves one register for one port. Both are shifted to zero-based first, so port
        /// 3, register 2, join adds index 1 to port index 2's trunk list.
        /// </summary>
        private void SetVlanTrunk(int port, int vlan_register_num, int member)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (vlan_register_num < Constants.VLAN_REGISTER_NUM_MIN)
            {
                return;
            }
            if (vlan_register_num > Constants.VLAN_REGISTER_NUM_MAX)
            {
                return;
            }
            if ((member == Constants.MODE_OFF) || (member == Constants.MODE_ON))
            {
                port -= 1;
                vlan_register_num -= 1;
                // The Contains check keeps the list free of duplicates, so repeating a join has no
                // effect. A leave for a register that is not in the list does nothing.
                if (member == Constants.MODE_ON)
                {
                    if (!myInterfacePort[port].myVlanTrunkList.Contains(vlan_register_num))
                    {
                        myInterfacePort[port].myVlanTrunkList.Add(vlan_register_num);
                    }
                }
                else
                {
                    if (myInterfacePort[port].myVlanTrunkList.Contains(vlan_register_num))
                    {
                        myInterfacePort[port].myVlanTrunkList.Remove(vlan_register_num);
                    }
                }

            }
        }

        /// <summary>
        /// On stores true, which makes OutputConfigFile write the per-port multiple-VLAN lines; off
        /// stores false.
        /// </summary>
        private void SetVlanMultipleUse(int use)
        {
            if ((use == Constants.MODE_OFF) || (use == Constants.MODE_ON))
            {
                myVlanMultipleUse = ((use == Constants.MODE_ON) ? true : false);
            }
        }

        /// <summary>
        /// Unlike SetVlanTrunk, this stores the multiple-VLAN number as given, without subtracting
        /// 1, and output writes it unchanged.
        /// </summary>
        private void SetVlanMultiple(int port, int multi_vlanid, int member)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (multi_vlanid < Constants.VLAN_REGISTER_NUM_MIN)
            {
                return;
            }
            if (multi_vlanid > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((member == Constants.MODE_OFF) || (member == Constants.MODE_ON))
            {
                port -= 1;
                if (member == Constants.MODE_ON)
                {
                    if (!myInterfacePort[port].myVlanMultipleList.Contains(multi_vlanid))
                    {
                        myInterfacePort[port].myVlanMultipleList.Add(multi_vlanid);
                    }
                }
                else
                {
                    if (myInterfacePort[port].myVlanMultipleList.Contains(multi_vlanid))
                    {
                        myInterfacePort[port].myVlanMultipleList.Remove(multi_vlanid);
                    }
                }

            }
        }

        /// <summary>
        /// Accepts any enum value from OFF to CS. Taking the enum as the argument lets the text
        /// path and the binary path share this check.
        /// </summary>
        private void SetQosDscpRemarkType(int port, InterfacePort.QOS_DSCP_REMARK_TYPE type)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (type < InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_MIN)
            {
                return;
            }
            if (type > InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_MAX)
            {
                return;
            }
            port -= 1;
            myInterfacePort[port].myQosType = type;
        }

        /// <summary>
        /// Stores the class without looking at the type. The two are combined only during output.
        /// </summary>
        private void SetQosDscpRemarkClass(int port, InterfacePort.QOS_DSCP_REMARK_CLASS arg)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if (arg < InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_MIN)
            {
                return;
            }
            if (arg > InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_MAX)
            {
                return;
            }
            port -= 1;
            myInterfacePort[port].myQosClass = arg;
        }

        /// <summary>
        /// Mirroring use is a plain bool, so once set it can go back to false but never to an unset
        /// state.
        /// </summary>
        private void SetMirroringUse(int use)
        {
            if ((use == Constants.MODE_OFF) || (use == Constants.MODE_ON))
            {
                myMirroringUse = ((use == Constants.MODE_ON) ? true : false);
            }
        }

        /// <summary>
        /// Stores the destination as a zero-based port index, which OutputConfigFile compares with
        /// its loop index. Port 3 is stored as 2.
        /// </summary>
        private void SetMirroringDest(int port)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            port -= 1;
            myMirroringDest = port;
        }

        /// <summary>
        /// Marks a 1-based port as a receive-side mirroring source. Together with SetMirroringSrcTx
        /// it decides whether the port mirrors receive, transmit or both.
        /// </summary>
        private void SetMirroringSrcRx(int port, int use)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((use == Constants.MODE_OFF) || (use == Constants.MODE_ON))
            {
                port -= 1;
                myMirroringSrcRx[port] = ((use == Constants.MODE_ON) ? true : false);
            }
        }

        /// <summary>
        /// Transmit-side counterpart of SetMirroringSrcRx.
        /// </summary>
        private void SetMirroringSrcTx(int port, int use)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((use == Constants.MODE_OFF) || (use == Constants.MODE_ON))
            {
                port -= 1;
                myMirroringSrcTx[port] = ((use == Constants.MODE_ON) ? true : false);
            }
        }

        /// <summary>
        /// Stores the per-port loop detection flag. The global loop-detect enable line is written
        /// whatever this holds.
        /// </summary>
        private void SetLoopdetectPortUse(int port, int enable)
        {
            if (port < Constants.PORT_NUM_MIN)
            {
                return;
            }
            if (port > Constants.PORT_NUM_MAX)
            {
                return;
            }
            if ((enable == Constants.MODE_OFF) || (enable == Constants.MODE_ON))
            {
                port -= 1;
                myInterfacePort[port].myLoopDetectUse = (enable == Constants.MODE_OFF) ? false : true;
            }
        }

        /// <summary>
        /// Handles one positive command line. The remainder after the matched prefix goes to that
        /// command's parser. Every prefix ends in a space and no command name contains a space, so
        /// at most one branch can match a line. An unknown line is ignored but still sets myOutput.
        /// </summary>
        public void AnalyzeText(string param)
        {
            myOutput = true;
            // The trailing space also separates commands that share a stem, such as
            // macaddress-aging and macaddress-aging-timer. The longer name has a hyphen where the
            // shorter prefix expects its space.
            string szCmd = "system-name ";
            if (param.StartsWith(szCmd))
            {
                // The substring from the prefix length to the end is the argument text; for
                // example, system-name sw01 yields sw01.
                SetSystemName(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "led-brightness ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextLedMode(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-speed ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortSpeed(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-use ";
            if (param.StartsWith(szCmd))
            {
                // All the on/off port commands go through AnalyzeTextPortOnOff, and the selector
                // tells it which field to set.
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_USE, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-auto-crossover ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_AUTO_CORSSOVER, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-flow-control ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_FLOW_CONTROL, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-blocking-control-packet ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_CONTROL_PACKET, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-blocking-data-packet ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_DATA_PACKET, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "macaddress-aging ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextMacaddressAging(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "macaddress-aging-timer ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextMacaddressAgingTimer(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-id ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanId(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-port-mode ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanPortMode(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-access ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanAccess(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-trunk ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanTrunk(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-multiple-use ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanMultipleUse(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "vlan-multiple ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextVlanMultiple(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "qos-dscp-remark-type ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextQosDscpRemarkType(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "qos-dscp-remark-class ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextQosDscpRemarkClass(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "mirroring-use ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextMirroringUse(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "mirroring-dest ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextMirroringDest(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "mirroring-src-rx ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextMirroringSrcRx(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "mirroring-src-tx ";
            if (param.StartsWith(szCmd))
            { 
                AnalyzeTextMirroringSrcTx(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "loopdetect-port-use ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION.PORT_LOOPDETECT_USE, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "poe-class ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeTextPortPoeClass(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
        }

        /// <summary>
        /// Handles the no form of a command, returning a setting to not configured or to its
        /// default. Commands without arguments must match the whole line; commands that take a port
        /// or register number match a prefix ending in a space.
        /// </summary>
        public void AnalyzeTextNo(string param)
        {
            // パラメーターが要らないタイプの処理
            string szCmd = "system-name";
            // Because of the length equality, no system-name clears the name only when the line is
            // the bare command. A line such as no system-name sw01 changes nothing.
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                mySystemName = null;
            }
            szCmd = "led-brightness";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                myLedBrightness = null;
            }

            // パラメーターが要るタイプの処理
            szCmd = "port-speed ";
            // The parameterised no commands for port fields go through AnalyzeNoTextPort, which
            // parses one port number and sets the selected field to null.
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_SPEED, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-use ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_USE, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-auto-crossover ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_AUTO_CORSSOVER, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-flow-control ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_FLOW_CONTROL, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-blocking-control-packet ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_CONTROL_PACKET, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "port-blocking-data-packet ";
            if (param.StartsWith(szCmd))
            {
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_DATA_PACKET, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            // The length check matters here. Without it, a no macaddress-aging-timer line would
            // also start with macaddress-aging and clear the aging flag as well.
            szCmd = "macaddress-aging";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                myMacAddressAging = null;
            }
            szCmd = "macaddress-aging-timer";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                myMacAddressAgingTimer = null;
            }
            szCmd = "vlan-id ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false; 
                // Restores the register to its initial VLAN ID rather than nulling it. For
                // example, no vlan-id 2 writes 2 back into index 1.
                int vlanRegisterNum = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no vlan-id 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((vlanRegisterNum >= Constants.VLAN_REGISTER_NUM_MIN) && (vlanRegisterNum <= Constants.VLAN_REGISTER_NUM_MAX))
                    {
                        vlanRegisterNum -= 1;
                        myVlanId[vlanRegisterNum] = (vlanRegisterNum + 1);
                    }
                }
            }
            szCmd = "vlan-port-mode ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no vlan-port-mode 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        port -= 1;
                        // With the mode nulled, the port falls back to access handling at output.
                        myInterfacePort[port].myVlanPortMode = null;
                    }
                }
            }
            szCmd = "vlan-access ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no vlan-access 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        port -= 1;
                        // With a null access register, output uses index 0, which is register 1,
                        // for the VLAN database and for a hybrid port's native VLAN. No access
                        // vlan line is written.
                        myInterfacePort[port].myVlanAccess = null;
                    }
                }
            }
            szCmd = "vlan-trunk ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                // Expects exactly a port and a register separated by one space. The register is
                // range-checked inside SetVlanTrunk.
                param = param.Substring(szCmd.Length, (param.Length - szCmd.Length));
                string[] strArg = param.Split(' ');
                if (strArg.Length == 2)
                {
                    int port = Utility.str2int(strArg[0], ref bErrFlg);
                    int vlanRegisterNum = Utility.str2int(strArg[1], ref bErrFlg);
                    if (!bErrFlg)
                    {
                        if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                        {
                            // Reuses the leave path of SetVlanTrunk, so the register index is
                            // shifted and removed exactly as for a text leave.
                            this.SetVlanTrunk(port, vlanRegisterNum, Constants.MODE_OFF); // "no vlan-trunk 1 2"のような形での利用が可能になっている
                        }
                    }
                }
            }
            // A bare no vlan-multiple-use returns the flag to null. Output checks only for true,
            // so null acts like off.
            szCmd = "vlan-multiple-use";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                myVlanMultipleUse = null;
            }
            szCmd = "vlan-multiple ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                param = param.Substring(szCmd.Length, (param.Length - szCmd.Length));
                string[] strArg = param.Split(' ');
                if (strArg.Length == 2)
                {
                    int port = Utility.str2int(strArg[0], ref bErrFlg);
                    int multiVlanId = Utility.str2int(strArg[1], ref bErrFlg);
                    if (!bErrFlg)
                    {
                        if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                        {
                            // Removes the multiple-VLAN number through SetVlanMultiple's leave
                            // path; the number is passed unshifted.
                            this.SetVlanMultiple(port, multiVlanId, Constants.MODE_OFF); // "no vlan-multiple 1 2"のような形での利用が可能になっている
                        }
                    }
                }
            }
            szCmd = "qos-dscp-remark-type ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no qos-dscp-remark-type 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        // Resets only the type to OFF and leaves the stored class in place. Output
                        // needs both to be non-OFF, so the port's QoS lines stop.
                        this.SetQosDscpRemarkType(port, InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_OFF);
                    }
                }
            }
            szCmd = "qos-dscp-remark-class ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no qos-dscp-remark-class 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        // Resets only the class. As with the type, one OFF half is enough to stop
                        // the port's QoS lines.
                        this.SetQosDscpRemarkClass(port, InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_OFF);
                    }
                }
            }

            //parameterが要らないタイプ
            szCmd = "mirroring-use";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                // Sets false rather than null because myMirroringUse is not nullable.
                myMirroringUse = false;
            }
            szCmd = "mirroring-dest";
            if ((param.StartsWith(szCmd)) && (param.Length == szCmd.Length))
            {
                // A null destination matches no port index, so no mirror lines are written.
                myMirroringDest = null;
            }
            szCmd = "mirroring-src-rx ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no mirroring-src-rx 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        // Clears the receive flag through the setter, which repeats the 1-based
                        // range check.
                        this.SetMirroringSrcRx(port, Constants.MODE_OFF);
                    }
                }

            }
            szCmd = "mirroring-src-tx ";
            if (param.StartsWith(szCmd))
            {
                bool bErrFlg = false;
                int port = Utility.str2int(param.Substring(szCmd.Length, (param.Length - szCmd.Length)), ref bErrFlg); // "no mirroring-src-tx 2"のような形での利用が可能になっている
                if (!bErrFlg)
                {
                    if ((port >= Constants.PORT_NUM_MIN) && (port <= Constants.PORT_NUM_MAX))
                    {
                        this.SetMirroringSrcTx(port, Constants.MODE_OFF);
                    }
                }

            }

            szCmd = "loopdetect-port-use ";
            if (param.StartsWith(szCmd))
            {
                // The no form of loop detection sets the per-port flag to null through the shared
                // port clearer.
                AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION.PORT_LOOPDETECT_USE, param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
            szCmd = "poe-class ";
            if (param.StartsWith(szCmd))
            {
                // The no form of poe-class takes only a port number and returns that port's class
                // to null.
                AnalyzeNoTextPortPoeClass(param.Substring(szCmd.Length, (param.Length - szCmd.Length)));
            }
        }

        /// <summary>
        /// Maps normal to MODE_OFF and economy to MODE_ON and drops any other word. See
        /// SetLedBrightness for how these values are stored.
        /// </summary>
        public void AnalyzeTextLedMode(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            switch(param)
            {
                case "normal":
                    val = Constants.MODE_OFF;
                    break;
                case "economy":
                    val = Constants.MODE_ON;
                    break;
                default:
                    bErrFlg = true;
                    break;
            }
            if (!bErrFlg)
            {
                SetLedBrightness(val);
            }
        }

        /// <summary>
        /// Parses a port and a speed word; for example, 3 100-fdx gives port 3 and code 5. A
        /// missing or extra token makes Split return a count other than 2 and the line is dropped.
        /// Two spaces between the tokens also do this, because they leave an empty token.
        /// </summary>
        public void AnalyzeTextPortSpeed(string param)
        {
            string[] strArg;
            int val1 = 0;
            int val2 = 0;
            bool bErrFlg = false;
            strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                // The speed code follows the order of this list and matches the order
                // OutputConfigFile uses to write it back.
                switch (strArg[1])
                {
                    case "auto":
                        val2 = 1;
                        break;
                    case "10-hdx":
                        val2 = 2;
                        break;
                    case "10-fdx":
                        val2 = 3;
                        break;
                    case "100-hdx":
                        val2 = 4;
                        break;
                    case "100-fdx":
                        val2 = 5;
                        break;
                    case "1000-fdx":
                        val2 = 6;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                // Runs only if the port parsed and the word was recognised. SetPortSpeed applies
                // the range checks to both.
                SetPortSpeed(val1, val2);
            }
        }

        /// <summary>
        /// Accepts only none, class3 and class4. Class1 and class2 have no text form here, so they
        /// are rejected as unknown words.
        /// </summary>
        public void AnalyzeTextPortPoeClass(string param)
        {
            int val1 = 0;
            InterfacePort.POE_CLASS val2 = InterfacePort.POE_CLASS.POE_CLASS_MIN;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                // none maps to POE_CLASS_MIN, the value that later produces power-inline disable.
                switch (strArg[1])
                {
                    case "none":
                        val2 = InterfacePort.POE_CLASS.POE_CLASS_MIN;
                        break;
                    case "class3":
                        val2 = InterfacePort.POE_CLASS.POE_CLASS_CLASS3;
                        break;
                    case "class4":
                        val2 = InterfacePort.POE_CLASS.POE_CLASS_CLASS4;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetPoeClass(val1, val2);
            }
        }

        /// <summary>
        /// Accepts exactly on or off. The switch compares the whole string as it is, so On, or on
        /// with a trailing space, is rejected.
        /// </summary>
        public void AnalyzeTextMacaddressAging(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            switch (param)
            {
                case "off":
                    val = Constants.MODE_OFF;
                    break;
                case "on":
                    val = Constants.MODE_ON;
                    break;
                default:
                    bErrFlg = true;
                    break;
            }
            if (!bErrFlg)
            {
                SetMacaddressAging(val);
            }
        }

        /// <summary>
        /// Parses a single number and leaves the range check and the clamp to
        /// SetMacaddressAgingTimer.
        /// </summary>
        public void AnalyzeTextMacaddressAgingTimer(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            val = Utility.str2int(param, ref bErrFlg);
            if (!bErrFlg)
            {
                SetMacaddressAgingTimer(val);
            }
        }

        /// <summary>
        /// Expects a register number then a VLAN ID, for example 2 100. Both parses write into one
        /// shared flag, and the setter runs only if the flag is still false afterwards.
        /// </summary>
        public void AnalyzeTextVlanId(string param)
        {
            bool bErrFlg = false;
            int val1 = 0;
            int val2 = 0;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                val2 = Utility.str2int(strArg[1], ref bErrFlg);
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetVlanId(val1, val2);
            }
        }

        /// <summary>
        /// Parses a port and a mode word and passes the mode as its enum number. The text path and
        /// the binary path therefore reach SetVlanPortMode with the same codes.
        /// </summary>
        public void AnalyzeTextVlanPortMode(string param)
        {
            int val1 = 0;
            int val2 = 0;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "access":
                        val2 = (int)InterfacePort.VLAN_PORT_MODE.MODE_ACCESS;
                        break;
                    case "trunk":
                        val2 = (int)InterfacePort.VLAN_PORT_MODE.MODE_TRUNK;
                        break;
                    case "hybrid":
                        val2 = (int)InterfacePort.VLAN_PORT_MODE.MODE_HYBRID;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetVlanPortMode(val1, val2);
            }
        }

        /// <summary>
        /// Expects a port then a register number, for example 5 2. SetVlanAccess stores the
        /// register, not a VLAN ID.
        /// </summary>
        public void AnalyzeTextVlanAccess(string param)
        {
            int val1 = 0;
            int val2 = 0;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                val2 = Utility.str2int(strArg[1], ref bErrFlg);
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetVlanAccess(val1, val2);
            }
        }

        /// <summary>
        /// Expects exactly three tokens: a port, a register, and join or leave. For example, 3 2
        /// join adds register 2 to port 3.
        /// </summary>
        public void AnalyzeTextVlanTrunk(string param)
        {
            int val1 = 0;
            int val2 = 0;
            int val3 = 0;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 3)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                val2 = Utility.str2int(strArg[1], ref bErrFlg);
                switch (strArg[2])
                {
                    case "leave":
                        val3 = Constants.MODE_OFF;
                        break;
                    case "join":
                        val3 = Constants.MODE_ON;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetVlanTrunk(val1, val2, val3);
            }
        }

        /// <summary>
        /// Uses the same on/off parsing as macaddress-aging and feeds SetVlanMultipleUse.
        /// </summary>
        public void AnalyzeTextVlanMultipleUse(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            switch (param)
            {
                case "off":
                    val = Constants.MODE_OFF;
                    break;
                case "on":
                    val = Constants.MODE_ON;
                    break;
                default:
                    bErrFlg = true;
                    break;
            }
            if (!bErrFlg)
            {
                SetVlanMultipleUse(val);
            }
        }

        /// <summary>
        /// Uses the same three-token form as vlan-trunk, but the middle number is a multiple-VLAN
        /// number that is kept unshifted.
        /// </summary>
        public void AnalyzeTextVlanMultiple(string param)
        {
            int val1 = 0;
            int val2 = 0;
            int val3 = 0;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 3)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                val2 = Utility.str2int(strArg[1], ref bErrFlg);
                switch (strArg[2])
                {
                    case "leave":
                        val3 = Constants.MODE_OFF;
                        break;
                    case "join":
                        val3 = Constants.MODE_ON;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetVlanMultiple(val1, val2, val3);
            }
        }

        /// <summary>
        /// Parses a port and one of off, af or cs into the remark type enum.
        /// </summary>
        public void AnalyzeTextQosDscpRemarkType(string param)
        {
            int val1 = 0;
            InterfacePort.QOS_DSCP_REMARK_TYPE val2 = InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_OFF;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "off":
                        val2 = InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_OFF;
                        break;
                    case "af":
                        val2 = InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_AF;
                        break;
                    case "cs":
                        val2 = InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_CS;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetQosDscpRemarkType(val1, val2);
            }
        }

        /// <summary>
        /// Parses a port and off or class1 to class4 into the remark class enum.
        /// </summary>
        public void AnalyzeTextQosDscpRemarkClass(string param)
        {
            int val1 = 0;
            InterfacePort.QOS_DSCP_REMARK_CLASS val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_OFF;
            bool bErrFlg = false;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "off":
                        val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_OFF;
                        break;
                    case "class1":
                        val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS1;
                        break;
                    case "class2":
                        val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS2;
                        break;
                    case "class3":
                        val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS3;
                        break;
                    case "class4":
                        val2 = InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS4;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetQosDscpRemarkClass(val1, val2);
            }
        }

        /// <summary>
        /// On/off parsing for the global mirroring switch.
        /// </summary>
        public void AnalyzeTextMirroringUse(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            switch (param)
            {
                case "off":
                    val = Constants.MODE_OFF;
                    break;
                case "on":
                    val = Constants.MODE_ON;
                    break;
                default:
                    bErrFlg = true;
                    break;
            }
            if (!bErrFlg)
            {
                SetMirroringUse(val);
            }
        }

        /// <summary>
        /// Parses a single 1-based port number as the mirroring destination.
        /// </summary>
        public void AnalyzeTextMirroringDest(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            val = Utility.str2int(param, ref bErrFlg);
            if (!bErrFlg)
            {
                SetMirroringDest(val);
            }
        }

        /// <summary>
        /// Parses a port and on or off for receive-side mirroring of that port.
        /// </summary>
        public void AnalyzeTextMirroringSrcRx(string param)
        {
            bool bErrFlg = false;
            int val1 = 0;
            int val2 = 0;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "on":
                        val2 = Constants.MODE_ON;
                        break;
                    case "off":
                        val2 = Constants.MODE_OFF;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetMirroringSrcRx(val1, val2);
            }
        }

        /// <summary>
        /// Transmit-side counterpart of AnalyzeTextMirroringSrcRx.
        /// </summary>
        public void AnalyzeTextMirroringSrcTx(string param)
        {
            bool bErrFlg = false;
            int val1 = 0;
            int val2 = 0;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "on":
                        val2 = Constants.MODE_ON;
                        break;
                    case "off":
                        val2 = Constants.MODE_OFF;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                SetMirroringSrcTx(val1, val2);
            }
        }

        /// <summary>
        /// Shared parser for port commands of the form port on or port off; the selector decides
        /// which setter receives the values. For example, port-flow-control 4 on reaches
        /// SetPortFlowControl with 4 and 1.
        /// </summary>
        public void AnalyzeTextPortOnOff(Constants.PORT_ONOFF_FUNCTION func, string param)
        {
            bool bErrFlg = false;
            int val1 = 0;
            int val2 = 0;
            string[] strArg = param.Split(' ');
            if (strArg.Length == 2)
            {
                val1 = Utility.str2int(strArg[0], ref bErrFlg);
                switch (strArg[1])
                {
                    case "on":
                        val2 = Constants.MODE_ON;
                        break;
                    case "off":
                        val2 = Constants.MODE_OFF;
                        break;
                    default:
                        bErrFlg = true;
                        break;
                }
            }
            else
            {
                bErrFlg = true;
            }
            if (!bErrFlg)
            {
                // A selector without a case here, such as PORT_SPEED, is parsed but changes
                // nothing.
                switch(func)
                {
                    case Constants.PORT_ONOFF_FUNCTION.PORT_USE:
                        SetPortUse(val1, val2);
                        break;
                    case Constants.PORT_ONOFF_FUNCTION.PORT_AUTO_CORSSOVER:
                        SetPortAutoCrossover(val1, val2);
                        break;
                    case Constants.PORT_ONOFF_FUNCTION.PORT_FLOW_CONTROL:
                        SetPortFlowControl(val1, val2);
                        break;
                    case Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_CONTROL_PACKET:
                        SetPortL2msFilter(val1, val2);
                        break;
                    case Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_DATA_PACKET:
                        SetPortNonL2msFilter(val1, val2);
                        break;
                    case Constants.PORT_ONOFF_FUNCTION.PORT_LOOPDETECT_USE:
                        SetLoopdetectPortUse(val1, val2);
                        break;
                    default:
                        break;
                }
            }
        }

        // コンフィグ内容が要らないタイプのnoコンフィグ用処理
        public void AnalyzeNoTextPort(Constants.PORT_ONOFF_FUNCTION func, string param)
        {
            // Parses one port number; the selector picks the field to null. For example, no
            // port-use 2 nulls myPortShutdown at index 1.
            bool bErrFlg = false;
            int val = 0;
            val = Utility.str2int(param, ref bErrFlg);
            if ((!bErrFlg) && (val >= Constants.PORT_NUM_MIN) && (val <= Constants.PORT_NUM_MAX))
            {
                val -= 1;
                if (myInterfacePort[val] != null)
                {
                    switch (func)
                    {
                        case Constants.PORT_ONOFF_FUNCTION.PORT_SPEED:
                            myInterfacePort[val].myPortSpeed = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_USE:
                            myInterfacePort[val].myPortShutdown = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_AUTO_CORSSOVER:
                            myInterfacePort[val].myPortAutoCrossover = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_FLOW_CONTROL:
                            myInterfacePort[val].myPortFlowControl = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_CONTROL_PACKET:
                            myInterfacePort[val].myPortBlockingControlPacket = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_BLOCKING_DATA_PACKET:
                            myInterfacePort[val].myPortBlockingDataPacket = null;
                            break;
                        case Constants.PORT_ONOFF_FUNCTION.PORT_LOOPDETECT_USE:
                            myInterfacePort[val].myLoopDetectUse = null;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the given port's PoE class to null, so no power-inline line is written for that
        /// port.
        /// </summary>
        public void AnalyzeNoTextPortPoeClass(string param)
        {
            int val = 0;
            bool bErrFlg = false;
            val = Utility.str2int(param, ref bErrFlg);
            if (!bErrFlg)
            {
                if ((val >= Constants.PORT_NUM_MIN) && (val <= Constants.PORT_NUM_MAX))
                {
                    val--;
                    if (myInterfacePort[val] != null)
                    {
                        myInterfacePort[val].myPoeClass = null;
                    }
                }
            }
        }

        /// <summary>
        /// Walks a table of records, each a 12-byte header followed by paramNum parameters of
        /// paramSize bytes, and applies each known record through the same setters as the text
        /// path. posStart is where data begins in the larger table and is used only to report
        /// absolute offsets in error messages. Returns true on the first layout error; settings
        /// from earlier records stay applied.
        /// </summary>
        public bool AnalyzeBin(byte[] data, int posStart)
        {
            bool bErrExist = false;
            int cnt = 0;
            // cnt is the offset of the current header within data. Each pass moves it past the
            // header and then past the parameter block.
            while (cnt < data.Length)
            {
                if (bErrExist)
                {
                    break;
                }
                // Absolute offset of this header, taken before cnt moves past it. The CheckType
                // methods add field offsets to it, so with posStart 100 and cnt 24 a wrong type is
                // reported at 128.
                int posCurrent = posStart + cnt; // 内部テーブルで持っているデータのオフセット
                // The function ID is read with byte2long and the three fields after it with
                // byte2short, all relative to cnt within data.
                int funcId = Utility.byte2long(data, cnt + Constants.FUNCINFO_OFFSET_FUNCID);
                int paramType = Utility.byte2short(data, cnt + Constants.FUNCINFO_OFFSET_PARAMTYPE);
                int paramNum = Utility.byte2short(data, cnt + Constants.FUNCINFO_OFFSET_PARAMNUM);
                int paramSize = Utility.byte2short(data, cnt + Constants.FUNCINFO_OFFSET_PARAMSIZE);
                // From here on, cnt points at the first parameter, and the Get helpers read
                // relative to it.
                cnt += Constants.FUNCINFO_SIZE;
                // Rejects a record whose parameters would run past the end of data. With 40 bytes
                // of data, a header at 0 that declares 4 parameters of 8 bytes needs 12 + 32 = 44
                // bytes and fails.
                if (cnt + paramNum * paramSize > data.Length)
                {
                    bErrExist = true;
                    myErrLog = string.Format("{0}:Error(Function Infomation Data Shortage)", ((posStart + cnt) + Constants.FUNCINFO_OFFSET_PARAMSIZE));
                    break;
                }
                // Set as soon as one record passes the length check, even if its function ID is
                // unknown or its type check fails next.
                myOutput = true;
                // Each case first checks the declared type, count and size, then reads the
                // parameters. A failed check sets bErrExist, which ends the loop at the top of the
                // next pass.
                switch (funcId)
                {
                    case Constants.FUNCID_SYSTEM_NAME: // SystemName
                        bErrExist = CheckType4(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            string val;
                            // The string is read from the parameter area and then validated by
                            // SetSystemName, the same as text input.
                            val = GetType4String(data, cnt, paramSize);
                            SetSystemName(val);
                        }
                        break;
                    case Constants.FUNCID_LED_BRIGHTNESS: // Led Brightness
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            SetLedBrightness(val);
                        }
                        break;
                    case Constants.FUNCID_PORT_SPEED: // Port Speed
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            // pos walks the parameter block one paramSize at a time. CheckType2
                            // has already required paramSize to be 8, so each step lands on the
                            // next index and value pair.
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortSpeed(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_PORT_USE: // Port Use
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortUse(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_PORT_AUTO_CROSSOVER: // Port Auto-Crossover
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortAutoCrossover(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_PORT_FLOW_CONTROL: // Port Flow Control
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortFlowControl(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_PORT_BLOCKING_CONTROL_PACKET: // Port Blocking-Control-Packet
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortL2msFilter(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_PORT_BLOCKING_DATA_PACKET: // Port Blocking-Data-Packet
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int port, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                port = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetPortNonL2msFilter(port, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_MACADDRESS_AGING:// MacAddressAging
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            SetMacaddressAging(val);
                        }
                        break;
                    case Constants.FUNCID_MACADDRESS_AGING_TIMER: // MacAddressAging Timer
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            SetMacaddressAgingTimer(val);
                        }
                        break;
                    case Constants.FUNCID_VLAN_ID: // Vlan Id
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                // For VLAN ID records, index0 is a 1-based register number rather
                                // than a port.
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetVlanId(index0, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_VLAN_PORT_MODE: // Vlan Port Mode
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetVlanPortMode(index0, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_VLAN_ACCESS: // Vlan Access
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetVlanAccess(index0, val) ;
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_VLAN_TRUNK: // Vlan Trunk
                        bErrExist = CheckType3(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, index1, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                // Type 3 records supply the port, the register and join or leave,
                                // in that order. These are the same arguments as the vlan-trunk
                                // text command.
                                index0 = GetType3Index0(data, pos);
                                index1 = GetType3Index1(data, pos);
                                val = GetType3Value(data, pos);
                                SetVlanTrunk(index0, index1, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_VLAN_MULTIPLE_USE: // Vlan-Multiple-Use
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            SetVlanMultipleUse(val);
                        }
                        break;
                    case Constants.FUNCID_VLAN_MULTIPLE: // Vlan-Multiple
                        bErrExist = CheckType3(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, index1, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType3Index0(data, pos);
                                index1 = GetType3Index1(data, pos);
                                val = GetType3Value(data, pos);
                                SetVlanMultiple(index0, index1, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_QOS_DSCP_REMARK_TYPE: // Qos Remark DSCP type
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                // The raw value is cast to the enum without a check here;
                                // SetQosDscpRemarkType then rejects numbers outside OFF to CS.
                                SetQosDscpRemarkType(index0, (InterfacePort.QOS_DSCP_REMARK_TYPE)val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_QOS_DSCP_REMARK_CLASS: // Qos Remark DSCP class
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetQosDscpRemarkClass(index0, (InterfacePort.QOS_DSCP_REMARK_CLASS)val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_MIRRORING_USE: // Mirroring Use
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            SetMirroringUse(val);
                        }
                        break;
                    case Constants.FUNCID_MIRRORING_DEST: // Mirroring Dest
                        bErrExist = CheckType1(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int val;
                            val = GetType1Value(data, cnt);
                            // The destination arrives as a 1-based port number in a type 1 value.
                            SetMirroringDest(val);
                        }
                        break;
                    case Constants.FUNCID_MIRRORING_SRC_RX: // Mirroring Src Rx
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetMirroringSrcRx(index0, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_MIRRORING_SRC_TX: // Mirroring Src Tx
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetMirroringSrcTx(index0, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_LOOPDETECT_PORT_USE: // Loop Detect Port Use
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                SetLoopdetectPortUse(index0, val);
                                pos += paramSize;
                            }
                        }
                        break;
                    case Constants.FUNCID_POE_CLASS: // PoE Class
                        bErrExist = CheckType2(paramType, paramNum, paramSize, posCurrent);
                        if (!bErrExist)
                        {
                            int pos = cnt;
                            int index0, val;
                            int j;
                            for (j = 0; j < paramNum; j++)
                            {
                                index0 = GetType2Index0(data, pos);
                                val = GetType2Value(data, pos);
                                // The cast lets any number through to SetPoeClass, whose bound
                                // checks limit it to 0 to 4.
                                SetPoeClass(index0, (InterfacePort.POE_CLASS)val);
                                pos += paramSize;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Skips the parameter block for every record, including unknown IDs and records
                // that failed their check, so the next header is found by size alone.
                cnt += (paramNum * paramSize);
            }
            return bErrExist;
        }

        /// <summary>
        /// Writes the collected state to a file in outDir named after the constructor's name plus
        /// .txt, replacing any existing file, as a command list separated by ! lines. Global lines
        /// come first, then the VLAN database, then one block per port that has something to write,
        /// then the VLAN interfaces and fixed trailing lines. Returns true and sets the error log
        /// only for access or I/O failures; other exceptions reach the caller.
        /// </summary>
        public bool OutputConfigFile(string outDir)
        {
            bool bErrExist = false;
            try
            {
                using (var writer = new StreamWriter(Path.Combine(outDir, myFileName + ".txt")))
                {
                    // Uses LF line endings regardless of platform.
                    writer.NewLine = "\n";
                    string val;
                    if (mySystemName != null)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("hostname {0}",mySystemName);
                    }

                    // dns-client enable, like the other unconditional lines below, appears in
                    // every output.
                    writer.WriteLine("!");
                    writer.WriteLine("dns-client enable");
                    if(myMacAddressAging != null)
                    {
                        val = (myMacAddressAging == true) ? "enable" : "disable";
                        writer.WriteLine("!");
                        writer.WriteLine("mac-address-table learning {0}", val);
                    }

                    // loop-detect
                    writer.WriteLine("!");
                    writer.WriteLine("loop-detect enable");
                    // qos
                    bool isExistQos = false;
                    int i;
                    // One port with both a QoS type and a class that are not OFF is enough to
                    // write qos enable.
                    for (i = 0; i < Constants.PORT_NUM_MAX; i++)
                    {
                        if (myInterfacePort[i] != null)
                        {
                            if ((myInterfacePort[i].myQosType != InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_OFF)
                                && (myInterfacePort[i].myQosClass != InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_OFF)
                            )
                            {
                                isExistQos = true;
                                break;
                            }
                        }
                    }
                    if (isExistQos)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("qos enable");
                    }
                    // flowcontrol
                    bool isExistFlowcontrol = false;
                    // Global flowcontrol enable is written when any port has flow control
                    // explicitly true. A port set to false or left null does not count.
                    for (i = 0; i < Constants.PORT_NUM_MAX; i++)
                    {
                        if (myInterfacePort[i] != null)
                        {
                            if (myInterfacePort[i].myPortFlowControl == true)
                            {
                                isExistFlowcontrol = true;
                                break;
                            }
                        }
                    }
                    if (isExistFlowcontrol)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("flowcontrol enable");
                    }

                    // VlanDatabase
                    List<int> vid = new List<int>();
                    // Collects every VLAN ID in use, without duplicates, translating each register
                    // index through myVlanId. Access ports and ports without a mode contribute
                    // their access register, trunk ports contribute their trunk registers, and
                    // hybrid ports contribute both.
                    for (i=0; i<Constants.PORT_NUM_MAX; i++)
                    {
                        if ((myInterfacePort[i].myVlanPortMode == null) || (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_ACCESS))
                        {
                            // A null access register counts as index 0, so an unconfigured port
                            // contributes register 1's VLAN ID, which is 1 unless register 1 has
                            // been reassigned.
                            int index = (myInterfacePort[i].myVlanAccess != null) ? (int)myInterfacePort[i].myVlanAccess : 0;
                            if (vid.Contains(myVlanId[index]) == false)
                            {
                                vid.Add(myVlanId[index]);
                            }
                        }
                        else if (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_TRUNK)
                        {
                            // Sorts the port's stored register list in place, so this output step
                            // also changes that list's order.
                            myInterfacePort[i].myVlanTrunkList.Sort();
                            for (int j = 0; j < myInterfacePort[i].myVlanTrunkList.Count; j++)
                            {
                                int index = myInterfacePort[i].myVlanTrunkList[j];
                                if (vid.Contains(myVlanId[index]) == false)
                                {
                                    vid.Add(myVlanId[index]);
                                }
                            }
                        }
                        else if (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_HYBRID)
                        {
                            int index = (myInterfacePort[i].myVlanAccess != null) ? (int)myInterfacePort[i].myVlanAccess : 0;
                            if (vid.Contains(myVlanId[index]) == false)
                            {
                                vid.Add(myVlanId[index]);
                            }
                            myInterfacePort[i].myVlanTrunkList.Sort();
                            for (int j = 0; j < myInterfacePort[i].myVlanTrunkList.Count; j++)
                            {
                                index = myInterfacePort[i].myVlanTrunkList[j];
                                if (vid.Contains(myVlanId[index]) == false)
                                {
                                    vid.Add(myVlanId[index]);
                                }
                            }
                        }
                    }
                    // VLAN 1 is dropped both from the database and from the interface vlan list
                    // further down, where interface vlan1 is written separately. If VLAN 1 is the
                    // only one in use, no vlan database block appears.
                    vid.Remove(1);
                    vid.Sort();
                    if (vid.Count > 0)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("vlan database");
                        for (int j = 0; j < vid.Count; j++)
                        {
                            // Names each VLAN with its ID padded to four digits, so VLAN 10
                            // becomes vlan 10 name VLAN0010.
                            writer.WriteLine(" vlan {0} name VLAN{0:0000}", vid[j]);
                        }
                    }

                    // Port
                    List<string> portConf = new List<string>();
                    // Gathers each port's lines into portConf and writes the block only if
                    // isOutput was set. Some default lines, such as no shutdown, are added without
                    // setting it, so a port with nothing configured produces no block.
                    for (i = 0; i < Constants.PORT_NUM_MAX; i++)
                    {
                        bool isOutput = false;
                        // portConf is reused for every port, so it is cleared before each port's
                        // lines are gathered.
                        portConf.Clear();
                        if (myInterfacePort[i] != null)
                        {
                            if (myInterfacePort[i].myPortSpeed != null)
                            {
                                // Maps speed codes back to text; for example, code 5 becomes
                                // 100-full, although the input word for it was 100-fdx.
                                switch (myInterfacePort[i].myPortSpeed)
                                {
                                    case 1:
                                        val = "auto";
                                        break;
                                    case 2:
                                        val = "10-half";
                                        break;
                                    case 3:
                                        val = "10-full";
                                        break;
                                    case 4:
                                        val = "100-half";
                                        break;
                                    case 5:
                                        val = "100-full";
                                        break;
                                    case 6:
                                        val = "1000-full";
                                        break;
                                    default:
                                        val = "";
                                        break;
                                }
                                portConf.Add(string.Format(" speed-duplex {0}",val));
                                isOutput = true;
                            }
                            if (myInterfacePort[i].myPortAutoCrossover != null)
                            {
                                val = (myInterfacePort[i].myPortAutoCrossover == false) ? "disable" : "enable";
                                portConf.Add(string.Format(" mdix auto {0}", val));
                                isOutput = true;
                            }
                            if (myInterfacePort[i].myLoopDetectUse != null)
                            {
                                val = (myInterfacePort[i].myLoopDetectUse == false) ? "disable" : "enable";
                                portConf.Add(string.Format(" loop-detect {0}", val));
                                isOutput = true;
                            }
                            // Any explicit mode marks the port for output, even access mode on
                            // VLAN 1.
                            if (myInterfacePort[i].myVlanPortMode != null)
                            {
                                if (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_ACCESS)
                                {
                                    portConf.Add(string.Format(" switchport mode access"));
                                    isOutput = true;
                                    if (myInterfacePort[i].myVlanAccess != null)
                                    {
                                        int ID = (int)myInterfacePort[i].myVlanAccess;
                                        if (myVlanId[ID] != 1) // そもそもポートモードはnativeモードで動作させるのでvlan-idが1だと機能させない
                                        {
                                            portConf.Add(string.Format(" switchport access vlan {0}", myVlanId[ID]));
                                        }
                                    }
                                }
                                else if (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_TRUNK)
                                {
                                    portConf.Add(string.Format(" switchport mode trunk"));
                                    isOutput = true;
                                    // Turns trunk registers into VLAN IDs and removes duplicates,
                                    // since two registers can hold the same ID. Each ID then gets
                                    // its own allowed vlan add line, in ascending order.
                                    if (myInterfacePort[i].myVlanTrunkList.Count > 0)
                                    {
                                        List<int> trunk = new List<int>();
                                        for (int j = 0; j < myInterfacePort[i].myVlanTrunkList.Count; j++)
                                        {
                                            int index = myInterfacePort[i].myVlanTrunkList[j];
                                            if (trunk.Contains(myVlanId[index]) == false)
                                            {
                                                trunk.Add(myVlanId[index]);
                                            }
                                        }
                                        trunk.Sort();
                                        for (int j = 0; j < trunk.Count; j++)
                                        {
                                            portConf.Add(string.Format(" switchport trunk allowed vlan add {0}", trunk[j]));
                                        }
                                    }
                                    portConf.Add(string.Format(" switchport trunk native vlan none")); // ファームウェア上ポートモードのトランクモードはvlan idが１のタグ無し状態になる
                                }
                                else if (myInterfacePort[i].myVlanPortMode == InterfacePort.VLAN_PORT_MODE.MODE_HYBRID)
                                {
                                    // Hybrid ports are written as trunk ports whose native VLAN
                                    // comes from the access register instead of none.
                                    portConf.Add(string.Format(" switchport mode trunk"));
                                    isOutput = true;
                                    if (myInterfacePort[i].myVlanTrunkList.Count > 0)
                                    {
                                        List<int> trunk = new List<int>();
                                        for (int j = 0; j < myInterfacePort[i].myVlanTrunkList.Count; j++)
                                        {
                                            int index = myInterfacePort[i].myVlanTrunkList[j];
                                            if (trunk.Contains(myVlanId[index]) == false)
                                            {
                                                trunk.Add(myVlanId[index]);
                                            }
                                        }
                                        trunk.Sort();
                                        for (int j = 0; j < trunk.Count; j++)
                                        {
                                            portConf.Add(string.Format(" switchport trunk allowed vlan add {0}", trunk[j]));
                                        }
                                    }
                                    // Unlike access mode, a null access register falls back to
                                    // index 0 here. A port with no access register therefore still
                                    // gets a native vlan line if register 1 has been changed to an
                                    // ID other than 1.
                                    int ID = (myInterfacePort[i].myVlanAccess != null) ? (int)myInterfacePort[i].myVlanAccess : 0;
                                    if (myVlanId[ID] != 1)
                                    {
                                        portConf.Add(string.Format(" switchport trunk native vlan {0}", myVlanId[ID]));
                                    }
                                }
                            }
                            else
                            {
                                // Without an explicit mode the port is written as access, but this
                                // line alone does not mark the port for output. Only an access
                                // VLAN other than 1 does.
                                portConf.Add(string.Format(" switchport mode access"));
                                if (myInterfacePort[i].myVlanAccess != null)
                                {
                                    int ID = (int)myInterfacePort[i].myVlanAccess;
                                    if (myVlanId[ID] != 1)
                                    {
                                        portConf.Add(string.Format(" switchport access vlan {0}", myVlanId[ID]));
                                        isOutput = true;
                                    }
                                }
                            }
                            // Multiple-VLAN lines appear only when the global flag is true, and
                            // they use the stored numbers as received.
                            if (myVlanMultipleUse == true)
                            {
                                myInterfacePort[i].myVlanMultipleList.Sort();
                                for (int j = 0; j < myInterfacePort[i].myVlanMultipleList.Count; j++)
                                {
                                    portConf.Add(string.Format(" switchport multiple-vlan {0}", myInterfacePort[i].myVlanMultipleList[j]));
                                    isOutput = true;
                                }
                            }
                            // remarkDscpVal stays null unless the type is AF or CS and the class
                            // is 1 to 4. For example, AF with class 2 yields remark dscp 20.
                            int? remarkDscpVal = null;
                            switch (myInterfacePort[i].myQosType)
                            {
                                case InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_AF:
                                    switch (myInterfacePort[i].myQosClass)
                                    {
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS1:
                                            remarkDscpVal = Constants.REMARK_AF_CLASS1;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS2:
                                            remarkDscpVal = Constants.REMARK_AF_CLASS2;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS3:
                                            remarkDscpVal = Constants.REMARK_AF_CLASS3;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS4:
                                            remarkDscpVal = Constants.REMARK_AF_CLASS4;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case InterfacePort.QOS_DSCP_REMARK_TYPE.QOS_TYPE_CS:
                                    switch (myInterfacePort[i].myQosClass)
                                    {
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS1:
                                            remarkDscpVal = Constants.REMARK_CS_CLASS1;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS2:
                                            remarkDscpVal = Constants.REMARK_CS_CLASS2;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS3:
                                            remarkDscpVal = Constants.REMARK_CS_CLASS3;
                                            break;
                                        case InterfacePort.QOS_DSCP_REMARK_CLASS.QOS_CLASS_CLASS4:
                                            remarkDscpVal = Constants.REMARK_CS_CLASS4;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            if (remarkDscpVal != null)
                            {
                                portConf.Add(string.Format(" qos trust dscp"));
                                portConf.Add(string.Format(" remark dscp {0}", remarkDscpVal));
                                isOutput = true;
                            }
                            if (myInterfacePort[i].myPortFlowControl != null)
                            {
                                val = (myInterfacePort[i].myPortFlowControl == false) ? "disable" : "enable";
                                portConf.Add(string.Format(" flowcontrol {0}", val));
                                isOutput = true;
                            }

                            // Mirror lines go only into the destination port's block, found by
                            // comparing the stored zero-based destination with the loop index. A
                            // null destination matches no port.
                            if (myMirroringDest == i)
                            {
                                if (myMirroringUse == true)
                                {
                                    // Each source port j is printed 1-based. Receive only writes
                                    // direction receive, transmit only writes transmit, both flags
                                    // write both, and neither writes nothing.
                                    for (int j = 0; j < Constants.PORT_NUM_MAX; j++)
                                    {
                                        if (myMirroringSrcRx[j] == true)
                                        {
                                            if (myMirroringSrcTx[j] == true)
                                            {
                                                portConf.Add(string.Format(" mirror interface port1.{0} direction both", (j + 1)));
                                                isOutput = true;
                                            }
                                            else
                                            {
                                                portConf.Add(string.Format(" mirror interface port1.{0} direction receive", (j + 1)));
                                                isOutput = true;
                                            }
                                        }
                                        else
                                        {
                                            if (myMirroringSrcTx[j] == true)
                                            {
                                                portConf.Add(string.Format(" mirror interface port1.{0} direction transmit", (j + 1)));
                                                isOutput = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (myInterfacePort[i].myPoeClass != null)
                            {
                                // Only class none produces a line. The other classes are stored
                                // but add nothing to the block.
                                if (myInterfacePort[i].myPoeClass == InterfacePort.POE_CLASS.POE_CLASS_MIN)
                                {
                                    portConf.Add(string.Format(" power-inline disable"));
                                    isOutput = true;
                                }
                            }

                            if (myInterfacePort[i].myPortBlockingControlPacket != null)
                            {
                                val = (myInterfacePort[i].myPortBlockingControlPacket == false) ? "disable" : "enable";
                                portConf.Add(string.Format(" l2ms filter {0}", val));
                                isOutput = true;
                            }
                            if (myInterfacePort[i].myPortBlockingDataPacket != null)
                            {
                                val = (myInterfacePort[i].myPortBlockingDataPacket == false) ? "disable" : "enable";
                                portConf.Add(string.Format(" non-l2ms filter {0}", val));
                                isOutput = true;
                            }
                            

                            if (myInterfacePort[i].myPortShutdown != null)
                            {
                                // A true shutdown flag writes shutdown; false writes no shutdown
                                // and counts as configured.
                                val = (myInterfacePort[i].myPortShutdown == false) ? "no shutdown" : "shutdown";
                                portConf.Add(string.Format(" {0}", val));
                                isOutput = true;
                            }
                            else
                            {
                                // An unconfigured port still gets no shutdown in its block, but
                                // this line alone does not make the block appear.
                                portConf.Add(string.Format(" no shutdown"));
                            }
                        }
                        if (isOutput)
                        {
                            writer.WriteLine("!");
                            // Interface names use the fixed port1. prefix with the 1-based port
                            // number, so index 0 becomes port1.1.
                            writer.WriteLine("interface port1.{0}", (i + 1));
                            for (int j = 0; j < portConf.Count; j++)
                            {
                                writer.WriteLine(portConf[j]);
                            }
                        }
                    }

                    writer.WriteLine("!");
                    // interface vlan1 and its fixed ip address line appear in every output,
                    // followed by one bare interface line for each VLAN in the database list.
                    writer.WriteLine("interface vlan1");
                    writer.WriteLine(" ip address 192.168.100.240/24");
                    // Uses the same list as the database block, so VLAN 1 is not repeated here.
                    for (int j = 0; j < vid.Count; j++)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("interface vlan{0}", vid[j]);
                    }
                    // The aging time is written as stored, which is after the clamp in
                    // SetMacaddressAgingTimer.
                    if (myMacAddressAgingTimer != null)
                    {
                        writer.WriteLine("!");
                        writer.WriteLine("mac-address-table ageing-time {0}", myMacAddressAgingTimer);
                    }
                    writer.WriteLine("!");
                    writer.WriteLine("clock timezone JST");
                    writer.WriteLine("!");
                    writer.WriteLine("http-server enable");
                    writer.WriteLine("http-server secure enable");
                    writer.WriteLine("!");
                    writer.WriteLine("telnet-server enable");
                    if (myLedBrightness != null)
                    {
                        // True, the value stored for the text input normal, becomes link-act;
                        // false becomes off.
                        val = (myLedBrightness == true) ? "link-act" : "off";
                        writer.WriteLine("!");
                        writer.WriteLine("led-mode default {0}", val);
                    }
                    writer.WriteLine("!");
                    writer.WriteLine("end");
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Access and I/O failures, including a missing directory, are reported through the
                // return value and a resource message.
                bErrExist = true;
                myErrLog = Properties.Resources.MessageOutputFileError;
            }
            catch (IOException)
            {
                bErrExist = true;
                myErrLog = Properties.Resources.MessageOutputFileError;
            }
            // False means no access or I/O exception was raised while the file was written.
            return bErrExist;
        }

        // PARAM_TYPE_INT
        private int GetType1Value(byte[] data, int pos)
        {
            // Reads the single value of a type 1 parameter at pos. The caller has already checked
            // that the size is 4.
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE1_OFFSET_VALUE);
        }

        // PARAM_TYPE_INT_ACTION
        private int GetType2Index0(byte[] data, int pos)
        {
            // Type 2 parameter: the index is at pos and the value 4 bytes later.
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE2_OFFSET_INDEX0);
        }
        private int GetType2Value(byte[] data, int pos)
        {
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE2_OFFSET_VALUE);
        }

        // PARAM_TYPE_PARAM_INT_INT
        private int GetType3Index0(byte[] data, int pos)
        {
            // Type 3 parameter: the first index is at pos, the second index at +4 and the value at
            // +8.
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE3_OFFSET_INDEX0);
        }
        private int GetType3Index1(byte[] data, int pos)
        {
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE3_OFFSET_INDEX1);
        }
        private int GetType3Value(byte[] data, int pos)
        {
            return Utility.byte2long(data, pos + Constants.PARAMINFO_TYPE3_OFFSET_VALUE);
        }


        // PARAM_TYPE_PARAM_STR
        private string GetType4String(byte[] data, int pos, int paramSize)
        {
            // Reads at most 64 bytes whatever size is declared, and stops at the first zero byte.
            if(paramSize > Constants.PARAMINFO_TYPE4_SIZE)
            {
                paramSize = Constants.PARAMINFO_TYPE4_SIZE;
            }
            int cnt;
            string val = "";
            for (cnt = 0; cnt < paramSize; cnt++)
            {
                if (data[pos + cnt + Constants.PARAMINFO_TYPE4_OFFSET_STRING] == 0x00)
                {
                    break;
                }
                // Each byte becomes one char by its numeric value, so bytes above 127 turn into
                // characters that SetSystemName later rejects.
                val += ((char)data[pos + cnt + Constants.PARAMINFO_TYPE4_OFFSET_STRING]).ToString();
            }
            return val;
        }

        /// <summary>
        /// A type 1 record must declare type 1, exactly one parameter and a size of 4. The first
        /// mismatch found sets an error message with the absolute offset of the offending header
        /// field and makes the method return true.
        /// </summary>
        private bool CheckType1(int type, int paramnum, int paramsize, int pos)
        {
            bool bErrExist;
            if (type != 1)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type1 FunctionID Type)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMTYPE));
            }
            else if (paramnum != 1)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type1 FunctionID ParamNum)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMNUM));
            }
            else if (paramsize != Constants.PARAMINFO_TYPE1_SIZE)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type1 FunctionID ParamSize)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMSIZE));
            }
            else
            {
                bErrExist = false;
            }
            return bErrExist;
        }

        /// <summary>
        /// A type 2 record may carry any non-zero number of parameters, but each must be 8 bytes.
        /// </summary>
        private bool CheckType2(int type, int paramnum, int paramsize, int pos)
        {
            bool bErrExist;
            if (type != 2)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type2 FunctionID Type)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMTYPE));
            }
            else if (paramnum == 0)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type2 FunctionID ParamNum)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMNUM));
            }
            else if (paramsize != Constants.PARAMINFO_TYPE2_SIZE)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type2 FunctionID ParamSize)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMSIZE));
            }
            else
            {
                bErrExist = false;
            }
            return bErrExist;
        }

        /// <summary>
        /// A type 3 record may carry any non-zero number of parameters, but each must be 12 bytes.
        /// </summary>
        private bool CheckType3(int type, int paramnum, int paramsize, int pos)
        {
            bool bErrExist;
            if ( type != 3 )
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type3 FunctionID Type)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMTYPE));
            }
            else if (paramnum == 0)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type3 FunctionID ParamNum)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMNUM));
            }
            else if (paramsize != Constants.PARAMINFO_TYPE3_SIZE)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type3 FunctionID ParamSize)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMSIZE));
            }
            else
            {
                bErrExist = false;
            }
            return bErrExist;
        }

        /// <summary>
        /// A type 4 record requires exactly one parameter, but its size is not checked;
        /// GetType4String limits the read instead.
        /// </summary>
        private bool CheckType4(int type, int paramnum, int paramsize, int pos)
        {
            bool bErrExist;
            if (type != 4)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type4 FunctionID Type)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMTYPE));
            }
            else if (paramnum != 1)
            {
                bErrExist = true;
                myErrLog = string.Format("{0}:Error(Incorrect Type4 FunctionID ParamNum)", ((pos) + Constants.FUNCINFO_OFFSET_PARAMNUM));
            }
            else
            {
                bErrExist = false;
            }
            return bErrExist;
        }

        /// <summary>
        /// Base name of the output file, without the .txt extension that is added at write time.
        /// </summary>
        private string myFileName;
        private string myErrLog;
        /// <summary>
        /// Set by the Analyze calls and read through IsOutput.
        /// </summary>
        private bool myOutput;

        /// <summary>
        /// When this is null, no hostname line is written.
        /// </summary>
        private string mySystemName;
        /// <summary>
        /// Null when never set or after no led-brightness; otherwise it decides the led-mode line.
        /// </summary>
        private bool? myLedBrightness;

        private bool? myMacAddressAging;
        /// <summary>
        /// Stored after clamping to the accepted maximum.
        /// </summary>
        private int? myMacAddressAgingTimer;

        /// <summary>
        /// Nullable, but output checks only for true, so null and false behave the same.
        /// </summary>
        private bool? myVlanMultipleUse;

        private bool myMirroringUse;
        /// <summary>
        /// Zero-based port index of the mirroring destination; null until set.
        /// </summary>
        private int? myMirroringDest;
        /// <summary>
        /// Indexed by zero-based port. The receive flag here and the matching transmit flag
        /// together decide each source's direction.
        /// </summary>
        private bool[] myMirroringSrcRx;
        private bool[] myMirroringSrcTx;


        /// <summary>
        /// One InterfacePort per port, with index 0 for port 1, all created in the constructor.
        /// </summary>
        private InterfacePort[] myInterfacePort;
        /// <summary>
        /// Maps a zero-based register index to a VLAN ID. Ports store indices into this table, so
        /// changing a register changes every port that uses it.
        /// </summary>
        private int[] myVlanId;
    }
}
