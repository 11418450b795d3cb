/*
 * Holds a switch configuration as an ordered list of numbered command lines and rewrites it in
 * place into a destination model's command syntax. The caller loads lines with SetConfigOneLine,
 * runs Convert once, then writes the result with OutputConfigFile and reads warnings and diffs
 * through GetErrInfo and GetDebugLog. Convert applies a fixed sequence of passes built on a few
 * regex helpers (ReplaceCommand, DeleteCommand, AddCommand, ReplaceParameter) that all edit the
 * shared myConfigList, while SetErrInfo and SetDebugLog collect user-facing warnings and per-line
 * before/after records. Access-list IDs are renumbered in two phases: every source ID or name is
 * first paired with a free destination ID, then the lines are rewritten. Per-port commands under
 * sa/po channel groups are moved using a port map built before the passes run, so passes that look
 * for 'interface geN' sections must run before those sections are renamed near the end.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelvaRix.Properties;

namespace WelvaRix
{
    /// <summary>
    /// config情報管理クラス
    /// </summary>
    internal class ConfigDataManagement2
    {
        private class Config
        {
            /// <summary>
            /// Source line number given to SetConfigOneLine; SetDebugLog merges entries by this
            /// value, so distinct input lines need distinct numbers for their diffs to stay
            /// separate.
            /// </summary>
            public int line;    // 行数
            /// <summary>
            /// Full line text including leading spaces; the helpers match after optional spaces and
            /// rebuild lines keeping them, so an indented ' qos trust' stays indented.
            /// </summary>
            public string command;  // 設定
        }

        /// <summary>
        /// One warning shown to the user; SetErrInfo fills it from a Config snapshot and GetErrInfo
        /// formats it as '[LEVEL] (Line:n) command : message'.
        /// </summary>
        private class ErrorInfo
        {
            /// <summary>
            /// Printed by member name through string.Format, so renaming a member changes the
            /// visible tag.
            /// </summary>
            public enum LEVEL
            {
                INFO,
                ERROR,
            }

            /// <summary>
            /// Chooses the resource message in SetErrInfo; for the three INFO types that carry
            /// values, SetErrInfo appends the ' (old-&gt;new)' text it is given.
            /// </summary>
            public enum TYPE
            {
                ERROR_PASSWORD,     // password設定正しくない
                ERROR_ENABLE_PASSWORD,  // password設定正しくない
                ERROR_LED_MODE_DEFAULT, // 存在しないLED表示設定
                ERROR_NEED_NEW_PARAM,   // 設定に変更が必要
                ERROR_ACCESS_LIST_LIMIT,    // ACLのID数が上限を超えました
                ERROR_ACCESS_LIST_UNDEFINED,    // 存在しないアクセスリストを示す番号
                ERROR_MAC_ADDRESS_TABLE_STATIC,     // MACアドレスの設定が正しくない

                INFO_ACCESS_LIST_CHANGE,    // ACLのIDを変更
                INFO_ACCESS_LIST_NAME,      // ACLのnameIDを変更
                INFO_MAC_ADDRESS_TABLE_AGEING_TIME,     // mac-address-table ageing-timeの値を変更
                INFO_DELETE_COMMAND,        // 設定を削除した

            }

            public int line;
            /// <summary>
            /// Text of the line when the warning was raised; every helper calls SetErrInfo before
            /// rewriting or removing the line, so this is the text as it stood before that pass
            /// changed it.
            /// </summary>
            public string command;
            public LEVEL level;
            /// <summary>
            /// Resource text, possibly followed by a parameter suffix such as ' (600-&gt;400)'.
            /// </summary>
            public string message;
            public TYPE type;
        }

        /// <summary>
        /// Groups the nested types that describe how access-list IDs are classified and renumbered.
        /// </summary>
        private class AccessList
        {
            /// <summary>
            /// Inclusive source and destination bounds for one INFO_TYPE; the NOTBIND types have a
            /// 0..0 source range, so only a source ID of 0 falls in them, and the fallback pairing
            /// also hands out their destination ranges when earlier types of the group fill up.
            /// </summary>
            public class IdRange
            {
                public int srcMin;
                public int srcMax;
                public int dstMin;
                public int dstMax;
            }

            /// <summary>
            /// Pairing result for one source ID or name: set is false while no destination slot was
            /// free, in which case id stays 0, and infoTypeGroup tells the fallback which group's
            /// ranges it may borrow from.
            /// </summary>
            public class DstId
            {
                public bool set;
                public INFO_TYPE_GROUP infoTypeGroup;
                public int id;
            }

            /// <summary>
            /// The constructor indexes every member in both myAccessListIdRange and
            /// myAccessListCurDstId, and the lookups in the pairing code use the indexer, so a new
            /// member needs an entry in both dictionaries and in one group list.
            /// </summary>
            public enum INFO_TYPE
            {
                IPV4_STANDARD1 = 0,
                IPV4_STANDARD2,
                IPV4_EXTENDED1,
                IPV4_EXTENDED2,
                IPV4_NOTBIND,
                IPV6,
                IPV6_NOTBIND,
                MAC1,
                MAC2,
                MAC_NOTBIND,
            }

            /// <summary>
            /// myAccessListinfoTypeGroup lists the types of each group; that list order is the
            /// order in which the fallback allocation tries them.
            /// </summary>
            public enum INFO_TYPE_GROUP
            {
                IPV4 = 0,
                IPV6,
                MAC
            }
        }

        /// <summary>
        /// Describes one kind of logical interface: ifStr is the name prefix used to build
        /// 'interface &lt;prefix&gt;&lt;n&gt;' patterns, and mapping lists, for each logical number
        /// that has its own interface section, the ge port numbers that joined it.
        /// </summary>
        private class LogicalIf
        {
            /// <summary>
            /// Enumerated with Enum.GetValues by LogicalIfInit, LogicalIfInitMapping and
            /// LogicalIfConvert, so a new member is visited automatically but also needs its ifStr
            /// assigned in LogicalIfInit.
            /// </summary>
            public enum TYPE
            {
                SA = 0,
                PO
            }

            public string ifStr;
            public Dictionary<int, List<int>> mapping;
        }

        /// <summary>
        /// Inclusive range of 48-bit MAC values held as long; IsIllegalMacAddr tests the parsed
        /// address against every range in myReservedMacAddr.
        /// </summary>
        private class ReservedMacAddr
        {
            public long min;
            public long max;
        }

        /// <summary>
        /// One before/after record: srcCmd is null for ADD and dstCmd is null for DELETE, which
        /// GetDebugLog prints as '(nothing)'.
        /// </summary>
        private class DebugLog
        {
            public enum TYPE
            {
                CHANGE,     // 文字列変更
                DELETE,     // 削除
                ADD,        // 追加
            }

            public TYPE type;
            public int line;
            public string srcCmd;
            public string dstCmd;
        }

        /// <summary>
        /// 条件判定デリゲート
        /// </summary>
        private delegate bool Conditional(Match match);

        /// <summary>
        /// 定数定義
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// インタフェースの種別を表す文字列
            /// </summary>
            public const string SRC_LAN_INTERFACE_STR = "ge";   // SWP2SERIESの物理On-Boardインタフェース
            /// <summary>
            /// The ReplaceParameter patterns in the convert methods write these prefixes inline
            /// ('vlan0.', 'ge', 'port1.', 'vlan') rather than reading these constants.
            /// </summary>
            public const string SRC_VLAN_INTERFACE_STR = "vlan0.";    // VLANインタフェース
            public const string DST_LAN_INTERFACE_STR = "port1.";    // SWP2SERIESの物理On-Boardインタフェース
            public const string DST_VLAN_INTERFACE_STR = "vlan";    // VLANインタフェース

            /// <summary>
            /// インタフェースの種別を表す正規表現
            /// </summary>
            public const string SRC_LAN_INTERFACE_RGX = "(?<PARAM>ge)";   // SWP2SERIESの物理On-Boardインタフェース
            /// <summary>
            /// Uses the PARAM group name that ReplaceParameter reads as the part of a line to
            /// replace.
            /// </summary>
            public const string SRC_VLAN_INTERFACE_RGX = @"(?<PARAM>vlan0.)";    // VLANインタフェース

            /// <summary>
            /// 論理I/Fの種別を表す文字列
            /// </summary>
            public const string SA_INTERFACE_STR = "sa";
            /// <summary>
            /// LogicalIfInit copies these into LogicalIf.ifStr, so they end up in section patterns
            /// such as 'interface sa2' and 'interface po1'.
            /// </summary>
            public const string PO_INTERFACE_STR = "po";

            /// <summary>
            /// アクセスリストIDの範囲
            /// </summary>
            public const int SRC_ACCESS_LIST_ID_IPV4_STANDARD1_MIN = 1;
            /// <summary>
            /// Source ranges are inclusive. The MAC ranges repeat the IPv4 extended ranges (100-199
            /// and 2000-2699), so AccessListCheckInfoTypeBySrcId needs the mac flag to tell them
            /// apart: 150 with the flag is MAC1, without it IPV4_EXTENDED1.
            /// </summary>
            public const int SRC_ACCESS_LIST_ID_IPV4_STANDARD1_MAX = 99;
            public const int SRC_ACCESS_LIST_ID_IPV4_STANDARD2_MIN = 1300;
            public const int SRC_ACCESS_LIST_ID_IPV4_STANDARD2_MAX = 1999;
            public const int SRC_ACCESS_LIST_ID_IPV4_EXTENDED1_MIN = 100;
            public const int SRC_ACCESS_LIST_ID_IPV4_EXTENDED1_MAX = 199;
            public const int SRC_ACCESS_LIST_ID_IPV4_EXTENDED2_MIN = 2000;
            public const int SRC_ACCESS_LIST_ID_IPV4_EXTENDED2_MAX = 2699;
            public const int SRC_ACCESS_LIST_ID_IPV6_MIN = 3000;
            public const int SRC_ACCESS_LIST_ID_IPV6_MAX = 3699;
            public const int SRC_ACCESS_LIST_ID_MAC1_MIN = 100;
            public const int SRC_ACCESS_LIST_ID_MAC1_MAX = 199;
            public const int SRC_ACCESS_LIST_ID_MAC2_MIN = 2000;
            public const int SRC_ACCESS_LIST_ID_MAC2_MAX = 2699;
            /// <summary>
            /// Destination ranges are inclusive, do not overlap and together cover 1 through 4000,
            /// which lets AccessListCheckInfoTypeByDstId map any rewritten ID back to exactly one
            /// type. Each bound type has as many destination slots as source IDs, e.g. source
            /// 1300-1999 and destination 100-799 both hold 700, but allocation is sequential rather
            /// than by offset, so 1300 becomes 100 only if it is the first IPV4_STANDARD2 ID seen.
            /// </summary>
            public const int DST_ACCESS_LIST_ID_IPV4_STANDARD1_MIN = 1;
            public const int DST_ACCESS_LIST_ID_IPV4_STANDARD1_MAX = 99;
            public const int DST_ACCESS_LIST_ID_IPV4_STANDARD2_MIN = 100;
            public const int DST_ACCESS_LIST_ID_IPV4_STANDARD2_MAX = 799;
            public const int DST_ACCESS_LIST_ID_IPV4_EXTENDED1_MIN = 800;
            public const int DST_ACCESS_LIST_ID_IPV4_EXTENDED1_MAX = 899;
            public const int DST_ACCESS_LIST_ID_IPV4_EXTENDED2_MIN = 900;
            public const int DST_ACCESS_LIST_ID_IPV4_EXTENDED2_MAX = 1599;
            /// <summary>
            /// The NOTBIND destination ranges are filled by fallback pairing once the earlier types
            /// of their group are full, or by a source ID of 0.
            /// </summary>
            public const int DST_ACCESS_LIST_ID_IPV4_NOTBIND_MIN = 1600;
            public const int DST_ACCESS_LIST_ID_IPV4_NOTBIND_MAX = 2000;
            public const int DST_ACCESS_LIST_ID_IPV6_MIN = 3001;
            public const int DST_ACCESS_LIST_ID_IPV6_MAX = 3700;
            public const int DST_ACCESS_LIST_ID_IPV6_NOTBIND_MIN = 3701;
            public const int DST_ACCESS_LIST_ID_IPV6_NOTBIND_MAX = 4000;
            public const int DST_ACCESS_LIST_ID_MAC1_MIN = 2001;
            public const int DST_ACCESS_LIST_ID_MAC1_MAX = 2100;
            public const int DST_ACCESS_LIST_ID_MAC2_MIN = 2101;
            public const int DST_ACCESS_LIST_ID_MAC2_MAX = 2800;
            public const int DST_ACCESS_LIST_ID_MAC_NOTBIND_MIN = 2801;
            public const int DST_ACCESS_LIST_ID_MAC_NOTBIND_MAX = 3000;

            /// <summary>
            /// MAC address-table ageing-time 設定値
            /// </summary>
            public const int MAC_ADDRESS_TABLE_AGEING_TIME = 400;

            /// <summary>
            /// MAC address-table static 予約値MACアドレス
            /// </summary>
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR1_MIN = 0;	// "0000.0000.0000"
            /// <summary>
            /// Each MIN/MAX pair is an inclusive range compared with the value parsed by
            /// IsIllegalMacAddr; pairs 1 and 6 have equal bounds and so cover a single value each.
            /// </summary>
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR1_MAX = 0;	// "0000.0000.0000"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR2_MIN = 0x01005E000000;	// "0100.5E00.0000"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR2_MAX = 0x01005EFFFFFF;	// "0100.5EFF.FFFF"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR3_MIN = 0x0180C2000000;	// "0180.C200.0000"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR3_MAX = 0x0180C200000F;	// "0180.C200.000F"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR4_MIN = 0x0180C2000020;	// "0180.C200.0020"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR4_MAX = 0x0180C200002F;	// "0180.C200.002F"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR5_MIN = 0x333300000000;	// "3333.0000.0000"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR5_MAX = 0x3333FFFFFFFF;	// "3333.FFFF.FFFF"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR6_MIN = 0xffffffffffff;	// "FFFF.FFFF.FFFF"
            public const long MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR6_MAX = 0xffffffffffff;	// "FFFF.FFFF.FFFF"
        }

        private readonly Utility.Constants.SRC_MODEL mySrcModel;
        /// <summary>
        /// Drives the model-specific branches: steps 9-1 to 9-3 delete instead of rename for one
        /// model, and IsIllegalLedMode accepts or rejects LED modes per model.
        /// </summary>
        private readonly Utility.Constants.DST_MODEL myDstModel;

        /// <summary>
        /// Working copy of the configuration, edited in place by the passes in Convert and written
        /// out in list order by OutputConfigFile; loops that insert or remove entries adjust their
        /// index so they keep walking the right entries.
        /// </summary>
        private List<Config> myConfigList;
        /// <summary>
        /// Appended in the order passes raise warnings; SortErrInfo reorders it by source line.
        /// </summary>
        private List<ErrorInfo> myErrInfo;

        /// <summary>
        /// Null until OutputConfigFile fails to write; then holds the output-error resource
        /// message.
        /// </summary>
        private string myErrLog;

        /// <summary>
        /// For each group, the types the fallback allocation may use, tried in list order;
        /// AccessListCheckInfoTypeGroup also searches it to find a type's group.
        /// </summary>
        private readonly Dictionary<AccessList.INFO_TYPE_GROUP, List<AccessList.INFO_TYPE>> myAccessListinfoTypeGroup;
        private readonly Dictionary<AccessList.INFO_TYPE, AccessList.IdRange> myAccessListIdRange;
        /// <summary>
        /// Next free destination ID per type, starting at dstMin. One counter per type is shared by
        /// all three pairing maps, so an ID taken for a numbered access-list is never handed to an
        /// ip-access-list or a name; a value above dstMax means that range is used up.
        /// </summary>
        private Dictionary<AccessList.INFO_TYPE, int> myAccessListCurDstId;
        /// <summary>
        /// Numbered 'access-list N' IDs mapped to their destination IDs.
        /// </summary>
        private Dictionary<int, AccessList.DstId> myAccessListIdPairAcl;
        /// <summary>
        /// 'ip-access-list N' and 'mac-access-list N' IDs, kept apart from myAccessListIdPairAcl,
        /// so the same number in both families gets two destination IDs: access-list 10 paired
        /// first becomes 1 and ip-access-list 10 then becomes 2.
        /// </summary>
        private Dictionary<int, AccessList.DstId> myAccessListIdPairQosId;
        /// <summary>
        /// Named ip-access-lists (standard, extended, ipv6) mapped to the number that replaces the
        /// name.
        /// </summary>
        private Dictionary<string, AccessList.DstId> myAccessListIdPairQosName;

        /// <summary>
        /// Filled by LogicalIfInit at the start of Convert and empty before that.
        /// </summary>
        private Dictionary<LogicalIf.TYPE, LogicalIf> myLogicalIf;

        private readonly List<ReservedMacAddr> myReservedMacAddr;

        /// <summary>
        /// Before/after records built by SetDebugLog, merged per source line for changes and
        /// deletions, plus separate ADD entries for inserted lines.
        /// </summary>
        private List<DebugLog> myDebugLog;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="srcModel"> 変換元モデル </param>
        /// <param name="dstModel"> 変換後モデル </param>
        public ConfigDataManagement2(Utility.Constants.SRC_MODEL srcModel, Utility.Constants.DST_MODEL dstModel)
        {
            myConfigList = new List<Config>();
            myErrInfo = new List<ErrorInfo>();

            mySrcModel = srcModel;
            myDstModel = dstModel;

            // IDの変換設定
            myAccessListinfoTypeGroup = new Dictionary<AccessList.INFO_TYPE_GROUP, List<AccessList.INFO_TYPE>>
            {
                [AccessList.INFO_TYPE_GROUP.IPV4] = new List<AccessList.INFO_TYPE> {
                    AccessList.INFO_TYPE.IPV4_STANDARD1,
                    AccessList.INFO_TYPE.IPV4_STANDARD2,
                    AccessList.INFO_TYPE.IPV4_EXTENDED1,
                    AccessList.INFO_TYPE.IPV4_EXTENDED2,
                    AccessList.INFO_TYPE.IPV4_NOTBIND
                },
                [AccessList.INFO_TYPE_GROUP.IPV6] = new List<AccessList.INFO_TYPE> {
                    AccessList.INFO_TYPE.IPV6,
                    AccessList.INFO_TYPE.IPV6_NOTBIND
                },
                [AccessList.INFO_TYPE_GROUP.MAC] = new List<AccessList.INFO_TYPE> {
                    AccessList.INFO_TYPE.MAC1,
                    AccessList.INFO_TYPE.MAC2,
                    AccessList.INFO_TYPE.MAC_NOTBIND
                }
            };

            // Pairs each type's source range with its destination range; read by the
            // classification methods and by every pairing step.
            myAccessListIdRange = new Dictionary<AccessList.INFO_TYPE, AccessList.IdRange>
            {
                [AccessList.INFO_TYPE.IPV4_STANDARD1] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_IPV4_STANDARD1_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_IPV4_STANDARD1_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV4_STANDARD1_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV4_STANDARD1_MAX
                },
                [AccessList.INFO_TYPE.IPV4_STANDARD2] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_IPV4_STANDARD2_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_IPV4_STANDARD2_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV4_STANDARD2_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV4_STANDARD2_MAX
                },
                [AccessList.INFO_TYPE.IPV4_EXTENDED1] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_IPV4_EXTENDED1_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_IPV4_EXTENDED1_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV4_EXTENDED1_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV4_EXTENDED1_MAX
                },
                [AccessList.INFO_TYPE.IPV4_EXTENDED2] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_IPV4_EXTENDED2_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_IPV4_EXTENDED2_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV4_EXTENDED2_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV4_EXTENDED2_MAX
                },
                [AccessList.INFO_TYPE.IPV4_NOTBIND] = new AccessList.IdRange {
                    srcMin = 0,
                    srcMax = 0,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV4_NOTBIND_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV4_NOTBIND_MAX
                },
                [AccessList.INFO_TYPE.IPV6] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_IPV6_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_IPV6_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV6_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV6_MAX
                },
                [AccessList.INFO_TYPE.IPV6_NOTBIND] = new AccessList.IdRange {
                    srcMin = 0,
                    srcMax = 0,
                    dstMin = Constants.DST_ACCESS_LIST_ID_IPV6_NOTBIND_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_IPV6_NOTBIND_MAX
                },
                [AccessList.INFO_TYPE.MAC1] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_MAC1_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_MAC1_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_MAC1_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_MAC1_MAX
                },
                [AccessList.INFO_TYPE.MAC2] = new AccessList.IdRange {
                    srcMin = Constants.SRC_ACCESS_LIST_ID_MAC2_MIN,
                    srcMax = Constants.SRC_ACCESS_LIST_ID_MAC2_MAX,
                    dstMin = Constants.DST_ACCESS_LIST_ID_MAC2_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_MAC2_MAX
                },
                [AccessList.INFO_TYPE.MAC_NOTBIND] = new AccessList.IdRange {
                    srcMin = 0,
                    srcMax = 0,
                    dstMin = Constants.DST_ACCESS_LIST_ID_MAC_NOTBIND_MIN,
                    dstMax = Constants.DST_ACCESS_LIST_ID_MAC_NOTBIND_MAX
                }
            };

            // Every counter starts at the bottom of its destination range, so the first
            // IPV4_EXTENDED1 ID paired becomes 800 and the first IPV6 ID becomes 3001.
            myAccessListCurDstId = new Dictionary<AccessList.INFO_TYPE, int>
            {
                [AccessList.INFO_TYPE.IPV4_STANDARD1] = myAccessListIdRange[AccessList.INFO_TYPE.IPV4_STANDARD1].dstMin,
                [AccessList.INFO_TYPE.IPV4_STANDARD2] = myAccessListIdRange[AccessList.INFO_TYPE.IPV4_STANDARD2].dstMin,
                [AccessList.INFO_TYPE.IPV4_EXTENDED1] = myAccessListIdRange[AccessList.INFO_TYPE.IPV4_EXTENDED1].dstMin,
                [AccessList.INFO_TYPE.IPV4_EXTENDED2] = myAccessListIdRange[AccessList.INFO_TYPE.IPV4_EXTENDED2].dstMin,
                [AccessList.INFO_TYPE.IPV4_NOTBIND] = myAccessListIdRange[AccessList.INFO_TYPE.IPV4_NOTBIND].dstMin,
                [AccessList.INFO_TYPE.IPV6] = myAccessListIdRange[AccessList.INFO_TYPE.IPV6].dstMin,
                [AccessList.INFO_TYPE.IPV6_NOTBIND] = myAccessListIdRange[AccessList.INFO_TYPE.IPV6_NOTBIND].dstMin,
                [AccessList.INFO_TYPE.MAC1] = myAccessListIdRange[AccessList.INFO_TYPE.MAC1].dstMin,
                [AccessList.INFO_TYPE.MAC2] = myAccessListIdRange[AccessList.INFO_TYPE.MAC2].dstMin,
                [AccessList.INFO_TYPE.MAC_NOTBIND] = myAccessListIdRange[AccessList.INFO_TYPE.MAC_NOTBIND].dstMin
            };

            // The three pairing maps stay empty until ConvertAccessList runs AccessListPairingId.
            myAccessListIdPairAcl = new Dictionary<int, AccessList.DstId>();
            myAccessListIdPairQosId = new Dictionary<int, AccessList.DstId>();
            myAccessListIdPairQosName = new Dictionary<string, AccessList.DstId>();

            myLogicalIf = new Dictionary<LogicalIf.TYPE, LogicalIf>();

            // MAC addressの予約値定義
            myReservedMacAddr = new List<ReservedMacAddr>
            {
                new ReservedMacAddr {
                    // IsIllegalMacAddr returns on the first range hit, so the order of these
                    // entries does not change its result.
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR1_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR1_MAX
                },
                new ReservedMacAddr {
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR2_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR2_MAX
                },
                new ReservedMacAddr {
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR3_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR3_MAX
                },
                new ReservedMacAddr {
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR4_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR4_MAX
                },
                new ReservedMacAddr {
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR5_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR5_MAX
                },
                new ReservedMacAddr {
                    min = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR6_MIN,
                    max = Constants.MAC_ADDRESS_TABLE_STATIC_RESERVED_MAC_ADDR6_MAX
                }
            };

            myDebugLog = new List<DebugLog>();
        }

        /// <summary>
        /// コンフィグデータ格納メソッド
        /// </summary>
        /// <param name="line"> 行数 </param>
        /// <param name="command"> 設定行 </param>
        /// <returns></returns>
        public void SetConfigOneLine(int line, string command)
        {
            // Entries are appended in call order, which becomes the output order; nothing here
            // checks that line numbers ascend or are unique.
            Config conf = new Config
            {
                line = line,
                command = command
            };
            myConfigList.Add(conf);
        }


        /// <summary>
        /// 変更先のモデルを取得（表示用）
        /// </summary>
        /// <returns> モデル </returns>
        public Utility.Constants.DST_MODEL GetDstModel()
        {
            return myDstModel;
        }

        /// <summary>
        /// エラーログを取得
        /// </summary>
        /// <returns></returns>
        public string GetErrLog()
        {
            return myErrLog;
        }

        /// <summary>
        /// 要修正・情報箇所のログを１行取得
        /// </summary>
        /// <param name="index"> 何行目か</param>
        /// <returns></returns>
        public string GetErrInfo(int index)
        {
            // The List indexer throws ArgumentOutOfRangeException for an index outside
            // 0..GetErrInfoCount()-1. Output looks like '[INFO] (Line:42) mac-address-table
            // ageing-time 600 : <message> (600->400)'.
            string log = string.Format("[{0}] (Line:{1}) {2} : {3}", myErrInfo[index].level, myErrInfo[index].line, myErrInfo[index].command, myErrInfo[index].message);
            return log;
        }

        /// <summary>
        /// 要修正・情報箇所の行のログの個数を取得
        /// </summary>
        /// <returns></returns>
        public int GetErrInfoCount()
        {
            return myErrInfo.Count;
        }

        /// <summary>
        /// 要修正・情報箇所のログをソート（行順に）
        /// </summary>
        public void SortErrInfo()
        {
            // 行番号にて昇順にソート
            myErrInfo.Sort((a,b) => a.line - b.line);
        }

        /// <summary>
        /// コンバート差分を取得
        /// </summary>
        /// <returns></returns>
        public string GetDebugLog(int index)
        {
            string log = string.Format("[{0}] (Line:{1}) {2} -> {3}", myDebugLog[index].type.ToString(), myDebugLog[index].line == 0 ? "-" : myDebugLog[index].line.ToString(),
                                                                                                        myDebugLog[index].srcCmd == null ? "(nothing)" : myDebugLog[index].srcCmd, 
                                                                                                        myDebugLog[index].dstCmd == null ? "(nothing)" : myDebugLog[index].dstCmd);
            return log;
        }

        /// <summary>
        /// コンバート差分の個数を取得
        /// </summary>
        /// <returns></returns>
        public int GetDebugLogCount()
        {
            return myDebugLog.Count;
        }

        /// <summary>
        /// コンバート差分を行順にソートする
        /// </summary>
        public void SortDebugLog()
        {
            // 行番号にて昇順にソート
            myDebugLog.Sort((a, b) => a.line - b.line);
        }


        /// <summary>
        /// コンフィグデータ出力メソッド
        /// </summary>
        /// <param name="outFile"> コンフィグ出力ファイルのパス </param>
        public bool OutputConfigFile(string outFile)
        {
            // Returns true on failure and false on success; the caller reads the message through
            // GetErrLog.
            bool ret = false;
            try
            {
                // The file is overwritten, not appended, and encoded as Shift_JIS.
                using (StreamWriter sw = new StreamWriter(outFile, false, Encoding.GetEncoding("shift_jis")))
                {
                    // Forces LF line endings whatever the host platform uses.
                    sw.NewLine = "\n";
                    for (int i = 0; i < myConfigList.Count; i++)
                    {
                        sw.WriteLine(myConfigList[i].command);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only access-denied and I/O failures are turned into the error message; any other
                // exception reaches the caller.
                ret = true;
                myErrLog = Resources.MessageOutputFileError;
            }
            catch (IOException)
            {
                ret = true;
                myErrLog = Resources.MessageOutputFileError;
            }

            return ret;
        }

        /// <summary>
        /// 共通コマンドコンバート処理
        /// </summary>
        public bool Convert()
        {
            // A tab anywhere stops conversion before anything is changed; the false return is the
            // only signal, as no warning or log entry is recorded.
            if (IsContainTab())
            {
                return false;
            }
            
            // 論理インタフェースのリスト化
            LogicalIfInit();

            // 1. password
            ConvertPassword();

            // 2. enable password
            ConvertEnablePassword();

            // 3. service password-encryption
            ConvertServicePasswordEncryption();

            // 4. no service password-forget
            ConvertNoServicePasswordForget();

            // 5. ntpdate server ipv6 XXXX::XXXX%vlan0.1 -> ntpdate server ipv6 XXXX::XXXX%vlan1, line consoleをline conに戻す
            ConvertNtpdateServer();
            // Grouped with step 5 but independent of it; the pattern has no end anchor, so 'line
            // console 0' also becomes 'line con 0'.
            ConvertLineConsole();

            // 6. no line vty
            ConvertNoLineVty();

            // 7. kernel log
            ConvertKernelLog();

            // 8. logging host XXX::XXX%vlan0.1
            ConvertLoggingHost();

            // 9. device-watch enable, device-watch interval, wireless-device-watch interval, snapshot trap device
            ConvertDeviceWatchEnable();
            // The patterns are anchored at the line start, so 'device-watch interval' does not
            // match 'wireless-device-watch interval' and the order of these three calls does not
            // change the result.
            ConvertDeviceWatchInterval();
            ConvertWirelessDeviceWatchInterval();
            // Unlike the three calls above, this rename does not depend on the destination model.
            ConvertSnapshotTrapDevice();

            // 10. led-mode default
            ConvertLedModeDefault();

            // 11. arp
            ConvertArp();

            // 12. ip domain-lookup, no ip domain-lookup
            ConvertIpDomainLookup();
            // 'ip domain-lookup' is anchored at the line start, so the previous call leaves 'no ip
            // domain-lookup' alone and this call deletes it without a warning.
            ConvertNoIpDomainLookup();

            // 13. ip domain-name, ip domain-list
            ConvertIpDomainName();
            ConvertIpDomainList();

            // 14. ip name-server, ip name-server dns-client
            ConvertIpNameServer();

            // 15. ipv6 route
            ConvertIpv6Route();

            // 16. ipv6 neighbor
            ConvertIpv6Neighbor();

            // 17. service telnet-server, telnet-server interface vlan0.1
            ConvertServiceTelnetServer();
            ConvertTelnetServerInterface();

            // 18. service telnet-client
            ConvertServiceTelnetClient();

            // 19. tftp-server interface vlan0.1
            ConvertTftpServerInterface();

            // 20. service http-server, http-server interface vlan0.1, service http-proxy
            ConvertServiceHttpServer();
            ConvertHttpServerInterface();
            ConvertServiceHttpProxy();

            // 21. snmp-server host XXXX::XXXX%vlan0.1
            ConvertSnmpServerHost();

            // 22. snmp-server community public, snmp-server community public interface
            ConvertSnmpServerCommunity();

            // 23. no mdix auto
            ConvertNoMdixAuto();

            // 24. power efficient-ethernet auto
            ConvertPowerEfficientEthernetAuto();

            // 25. mirror interface
            ConvertMirrorInterface();

            // 26.port-channel load-balance move
            ConvertPortChannelLoadBalance();

            // 27. radius-server host 2001:db8::20%vlan0.1
            ConvertRadiusServerHost();

            // 28. no loop-detect
            ConvertNoLoopDetect();

            // 29. no loop-detect blocking
            ConvertNoLoopDetectBlocking();

            // 30. no mac-address-table acquire
            ConvertNoMacAddressTableAcquire();

            // 31. mac-address-table ageing-time
            ConvertMacAddressTableAgeingTime();

            // 32. mac-address-table static
            ConvertMacAddressTableStatic();

            // 33. no igmp snooping
            ConvertNoIgmpSnooping();

            // 34. igmp snooping fast-leave
            ConvertIgmpSnoopingFastLeave();

            // 35. igmp snooping mrouter interface
            ConvertIgmpSnoopingMrouterInterface();

            // 36. igmp snooping querier
            ConvertIgmpSnoopingQuerier();

            // 37. igmp snooping query-interval
            ConvertIgmpSnoopingQueryInterval();

            // 38. no igmp snooping check ttl
            ConvertNoIgmpSnoopingCheckTtl();

            // 39. igmp snooping version
            ConvertIgmpSnoopingVersion();

            // 40. access-list
            ConvertAccessList();

            // 41. mls qos enable
            ConvertMlsQosEnable();

            // 42. mls qos trust
            ConvertMlsQosTrust();

            // 43. mls qos cos
            ConvertMlsQosCos();

            // 44. service-policy input
            ConvertServicePolicyInput();

            // 45. mls qos cos-queue
            ConvertMlsQosCosQueue();

            // 46. mls qos dscp-queue
            ConvertMlsQosDscpQueue();

            // 47. mls qos wrr-weight
            ConvertMlsQosWrrWeight();

            // 48. mls qos port-priority-queue
            ConvertMlsQosPortPriorityQueue();

            // 49. mls qos queue sent-from-cpu
            ConvertMlsQosQueueSentFromCpu();

            // 50. flowcontrol threshold pause
            ConvertFlowcontrolThresholdPause();

            // 51. no mld snooping
            ConvertNoMldSnooping();

            // 52. mld snooping fast-leave
            ConvertMldSnoopingFastLeave();

            // 53. mld snooping mrouter interface
            ConvertMldSnoopingMrouterInterface();

            // 54. mld snooping querier
            ConvertMldSnoopingQuerier();

            // 55. mld snooping query-interval
            ConvertMldSnoopingQueryInterval();

            // 56. mld snooping version
            ConvertMldSnoopingVersion();

            // 57. interface ge1, interface vlan0.1 -> interface port1.1, interface vlan1
            ConvertInterfaceModeName();

            // 58. l2ms configuration 以下に余計な項目があったら削除する
            DeleteEmptyL2msConfiguration();

            // 59. 変換処理でぽっかりと"!"が2行以上出来てしまっていたら削除する
            TrimExtraExclamationPoint();

            // 60. コンフィグヘッダの編集
            EditConfigHeader();

            // Reached whenever no tab was found; the passes report their problems through the
            // warning list rather than through this return value.
            return true;
        }

        /// <summary>
        /// 1. password
        /// </summary>
        private void ConvertPassword()
        {
            // The pattern needs a space after 'password', and the start anchor leaves 'enable
            // password' lines for the next step; each deleted line is reported with an ERROR
            // warning.
            DeleteCommand(@"password (?<PASS>.*)", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 2. enable password
        /// </summary>
        private void ConvertEnablePassword()
        {
            // Deletes every 'enable password' line whatever follows, each reported with its own
            // ERROR warning.
            DeleteCommand(@"enable password (?<PASS>.*)", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ENABLE_PASSWORD);
        }

        /// <summary>
        /// 3. service password-encryption
        /// </summary>
        private void ConvertServicePasswordEncryption()
        {
            // outputErr is false, so level and type are not used and the change appears only in
            // the debug log; most replace and delete calls below follow this pattern.
            ReplaceCommand(@"service password-encryption", "password-encryption enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 4. no service password-forget
        /// </summary>
        private void ConvertNoServicePasswordForget()
        {
            ReplaceCommand(@"no service password-forget", "force-password disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 5-1. ntpdate server ipv6 XXXX::XXXX%vlan0.1 -> ntpdate server ipv6 XXXX::XXXX%vlan1
        /// </summary>
        private void ConvertNtpdateServer()
        {
            // Example: '<addr>%vlan0.1' after 'ntpdate server ipv6 ' splits into FORWARD ending in
            // '%', PARAM 'vlan0.' and BACKWARD '1', and is rebuilt as '<addr>%vlan1', where <addr>
            // is the hex-and-colon address part.
            ReplaceParameter(@"(?<FORWARD>ntpdate server ipv6 [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 5-2. line console -> line con
        /// </summary>
        private void ConvertLineConsole()
        {
            ReplaceCommand(@"line console", @"line con", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 6. no line vty
        /// </summary>
        private void ConvertNoLineVty()
        {
            // Deleted without a warning because outputErr is false.
            DeleteCommand(@"no line vty", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 7. kernel log
        /// </summary>
        private void ConvertKernelLog()
        {
            DeleteCommand(@"kernel log", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 8. logging host XXX::XXX%vlan0.1
        /// </summary>
        private void ConvertLoggingHost()
        {
            // Same vlan0.N to vlanN rewrite as step 5-1, applied to the zone suffix of a logging
            // host address.
            ReplaceParameter(@"(?<FORWARD>logging host [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 9-1. device-watch enable -> terminal-watch enable
        /// </summary>
        private void ConvertDeviceWatchEnable()
        {
            // For the destination model tested here the command is removed and reported at INFO
            // level; every other model gets the renamed command.
            if(myDstModel == Utility.Constants.DST_MODEL.SWP2)
            {
                DeleteCommand(@"device-watch enable", true, ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_DELETE_COMMAND);
            }
            else
            {
                ReplaceCommand(@"device-watch enable", @"terminal-watch enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            }
        }
        /// <summary>
        /// 9-2. device-watch interval -> terminal-watch interval
        /// </summary>
        private void ConvertDeviceWatchInterval()
        {
            if (myDstModel == Utility.Constants.DST_MODEL.SWP2)
            {
                DeleteCommand(@"device-watch interval", true, ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_DELETE_COMMAND);
            }
            else
            {
                ReplaceCommand(@"device-watch interval", @"terminal-watch interval", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            }
        }
        /// <summary>
        /// 9-3. wireless-device-watch interval -> wireless-terminal-watch interval
        /// </summary>
        private void ConvertWirelessDeviceWatchInterval()
        {
            if (myDstModel == Utility.Constants.DST_MODEL.SWP2)
            {
                DeleteCommand(@"wireless-device-watch interval", true, ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_DELETE_COMMAND);
            }
            else
            {
                ReplaceCommand(@"wireless-device-watch interval", @"wireless-terminal-watch interval", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            }
        }
        /// <summary>
        /// 9-4. snapshot trap device -> snapshot trap terminal
        /// </summary>
        private void ConvertSnapshotTrapDevice()
        {
            ReplaceCommand(@"snapshot trap device", @"snapshot trap terminal", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 10. led-mode default
        /// </summary>
        private void ConvertLedModeDefault()
        {
            // Only lines whose mode IsIllegalLedMode rejects are deleted, each with an ERROR
            // warning; accepted modes stay untouched.
            DeleteCommand(@"led-mode default (?<LEDMODE>.*)", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_LED_MODE_DEFAULT, new Conditional(this.IsIllegalLedMode));
        }

        /// <summary>
        /// 11. arp
        /// </summary>
        private void ConvertArp()
        {
            // No end anchor, so any line whose text starts with 'arp' after leading spaces is
            // deleted and reported as needing new parameters.
            DeleteCommand(@"arp", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_NEED_NEW_PARAM);
        }

        /// <summary>
        /// 12-1. ip domain-lookup -> dns-client enable
        /// </summary>
        private void ConvertIpDomainLookup()
        {
            ReplaceCommand(@"ip domain-lookup", @"dns-client enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 12-2. no ip domain-lookup
        /// </summary>
        private void ConvertNoIpDomainLookup()
        {
            DeleteCommand(@"no ip domain-lookup", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 13-1. ip domain-name XXX -> dns-client domain-name XXX
        /// </summary>
        private void ConvertIpDomainName()
        {
            ReplaceCommand(@"ip domain-name", @"dns-client domain-name", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 13-2. ip domain-list XXX -> dns-client domain-list XXX
        /// </summary>
        private void ConvertIpDomainList()
        {
            ReplaceCommand(@"ip domain-list", @"dns-client domain-list", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 14-1. ip name-server XXXX::XXXX%vlan0.1
        /// </summary>
        private void ConvertIpNameServer()
        {
            // The vlan suffix is rewritten while the line still starts with 'ip name-server'; the
            // rename below would otherwise stop this pattern from matching.
            ReplaceParameter(@"(?<FORWARD>ip name-server [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // 14-2. ip name-server -> dns-client name-server
            ReplaceCommand(@"ip name-server", @"dns-client name-server", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 15. ipv6 route
        /// </summary>
        private void ConvertIpv6Route()
        {
            // The \S+ skips the destination prefix, so in 'ipv6 route <prefix> <addr>%vlan0.2'
            // only the zone suffix changes, to '%vlan2'.
            ReplaceParameter(@"(?<FORWARD>ipv6 route \S+ [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 16. ipv6 neighbor
        /// </summary>
        private void ConvertIpv6Neighbor()
        {
            // Deleted and reported as needing new parameters, the same way as arp.
            DeleteCommand(@"ipv6 neighbor", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_NEED_NEW_PARAM);
        }

        /// <summary>
        /// 17-1. service telnet-server -> telnet-server enable
        /// </summary>
        private void ConvertServiceTelnetServer()
        {
            ReplaceCommand(@"service telnet-server", "telnet-server enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 17-2. telnet-server interface vlan0.1
        /// </summary>
        private void ConvertTelnetServerInterface()
        {
            ReplaceParameter(@"(?<FORWARD>telnet-server interface )(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 18. service telnet-client -> telnet-client enable
        /// </summary>
        private void ConvertServiceTelnetClient()
        {
            ReplaceCommand(@"service telnet-client", "telnet-client enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 19. tftp-server interface vlan0.1
        /// </summary>
        private void ConvertTftpServerInterface()
        {
            ReplaceParameter(@"(?<FORWARD>tftp-server interface )(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // CheckExistCommand is a prefix match, so any line starting with 'tftp-server enable'
            // counts as present.
            if (!CheckExistCommand("tftp-server enable"))        // なければ追加
            {
                // With up = 1 AddCommand inserts directly above the first line starting with
                // 'tftp-server interface'; when there is no such line nothing is added.
                AddCommand("tftp-server enable", "tftp-server interface", 1, false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            }
        }

        /// <summary>
        /// 20-1. service http-server -> http-server enable
        /// </summary>
        private void ConvertServiceHttpServer()
        {
            ReplaceCommand(@"service http-server", "http-server enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 20-2. http-server interface vlan0.1
        /// </summary>
        private void ConvertHttpServerInterface()
        {
            ReplaceParameter(@"(?<FORWARD>http-server interface )(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 20-3. service http-proxy -> http-proxy enable
        /// </summary>
        private void ConvertServiceHttpProxy()
        {
            ReplaceCommand(@"service http-proxy", "http-proxy enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 21-1. snmp-server host XXXX::XXXX%vlan0.1
        /// </summary>
        private void ConvertSnmpServerHost()
        {
            ReplaceParameter(@"(?<FORWARD>snmp-server host [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 22. snmp-server community public -> snmp-server community public {ro | rw} interface if-list public
        /// </summary>
        private void ConvertSnmpServerCommunity()
        {
            // GarlatixSwitchにはComunity名による動作設定を行うコマンドがないため、そういった機能を持つ際は削除
            DeleteParameter(@"(?<FORWARD>snmp-server community \S+ \S+)(?<PARAM> interface \S+)?(?<BACKWARD>.*)", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 23. no mdix auto
        /// </summary>
        private void ConvertNoMdixAuto()
        {
            ReplaceCommand(@"no mdix auto", "mdix auto disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 24. power efficient-ethernet auto
        /// </summary>
        private void ConvertPowerEfficientEthernetAuto()
        {
            ReplaceCommand(@"power efficient-ethernet auto", @"eee enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 25. mirror interface
        /// </summary>
        private void ConvertMirrorInterface()
        {
            // Example: 'mirror interface ge3 direction both' becomes 'mirror interface port1.3
            // direction both'.
            ReplaceParameter(@"(?<FORWARD>mirror interface )(?<PARAM>ge)(?<BACKWARD>.*)", "port1.", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 26. port-channel load-balance
        /// </summary>
        private void ConvertPortChannelLoadBalance()
        {
            // Every load-balance line is removed and a single copy is put back above the first
            // line starting with 'interface'; when no such line exists, the copy is not put back.
            Regex reg_balc = new Regex(@"^[ ]*port-channel load-balance");    // ポートチャネル負荷分散
            string backupScript = "";
            bool existBalcFlag = false;

            // Walks from the end so RemoveAt never shifts an index not yet visited.
            for (int line = myConfigList.Count - 1; line >= 0; line--)
            {
                if (reg_balc.IsMatch(myConfigList[line].command))    // port-channel load-balanceがあったら
                {
                    // Because the walk runs backwards, the value kept is the one from the last
                    // load-balance line in the file.
                    if (!existBalcFlag)                 // 最初に出現する設定値を取得しとく
                    {
                        backupScript = myConfigList[line].command;
                        existBalcFlag = true;
                    }
                    // Each removed line is logged as a DELETE against its own source line; the
                    // re-inserted copy is logged separately as an ADD.
                    SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[line].line, myConfigList[line].command, null);
                    myConfigList.RemoveAt(line);    // 元の場所は削除
                }
            }

            if (existBalcFlag)      // もしport-channel load-balanceがあったら
            {
                // Leading spaces are dropped, so the re-inserted line is unindented.
                backupScript = backupScript.TrimStart();
                // up = 2 inserts at index i - 1, above the line that sits just before the first
                // 'interface' line: [A, '!', interface ge1] becomes [A, load-balance, '!',
                // interface ge1].
                AddCommand(backupScript, "interface", 2, false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);     // backScriptと同じ設定値を入力(上に2行)
                // The saved text serves as the pattern, so this finds the line just inserted, and
                // up = 1 puts '!' directly above it, giving [A, '!', load-balance, '!', interface
                // ge1].
                AddCommand("!", backupScript, 1, false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);             // backScriptの下に!を1行入力(上に1行)
            }
        }

        /// <summary>
        /// 27. radius-server host 2001:db8::20%vlan0.1
        /// </summary>
        private void ConvertRadiusServerHost()
        {
            // Same vlan0.N to vlanN rewrite of the zone suffix, for a RADIUS server address.
            ReplaceParameter(@"(?<FORWARD>radius-server host [0-9a-f:]+%)(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 28. no loop-detect
        /// </summary>
        private void ConvertNoLoopDetect()
        {
            // The $ keeps 'no loop-detect blocking' for the next step.
            ReplaceCommand(@"no loop-detect$", "loop-detect disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 29. no loop-detect blocking
        /// </summary>
        private void ConvertNoLoopDetectBlocking()
        {
            ReplaceCommand(@"no loop-detect blocking", @"loop-detect blocking disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 30. no mac-address-table acquire
        /// </summary>
        private void ConvertNoMacAddressTableAcquire()
        {
            ReplaceCommand(@"no mac-address-table acquire", @"mac-address-table learning disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 31. mac-address-table ageing-time 400
        /// </summary>
        private void ConvertMacAddressTableAgeingTime()
        {
            // Only values above 400 are replaced, each reported at INFO with ' (old->400)':
            // 'mac-address-table ageing-time 600' becomes '... 400' with the suffix ' (600->400)',
            // while 300 is left as it is.
            ReplaceParameter(@"(?<FORWARD>mac-address-table ageing-time )(?<PARAM>\d+)(?<BACKWARD>.*)", Constants.MAC_ADDRESS_TABLE_AGEING_TIME.ToString(), true, ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_MAC_ADDRESS_TABLE_AGEING_TIME, new Conditional(this.IsExceedTime));
        }

        /// <summary>
        /// 32. mac-address-table static
        /// </summary>
        private void ConvertMacAddressTableStatic()
        {
            // 32-1. MACアドレスが予約値のものは削除
            DeleteCommand(@"mac-address-table static (?<MACADDR>\S+)", true, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_MAC_ADDRESS_TABLE_STATIC, new Conditional(this.IsIllegalMacAddr));

            // 32-2. プレフィックスの変換
            ReplaceParameter(@"(?<FORWARD>mac-address-table static \S+ \S+ )(?<PARAM>ge)(?<BACKWARD>.*)", "port1.", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 33-1. no igmp snooping -> ip igmp snooping disable
        /// </summary>
        private void ConvertNoIgmpSnooping()
        {
            // The $ restricts this to the bare command, leaving 'no igmp snooping check ttl' for
            // step 38.
            ReplaceCommand(@"no igmp snooping$", "ip igmp snooping disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 34. igmp snooping fast-leave
        /// </summary>
        private void ConvertIgmpSnoopingFastLeave()
        {
            ReplaceCommand(@"igmp snooping fast-leave", "ip igmp snooping fast-leave", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 35. igmp snooping mrouter interface
        /// </summary>
        private void ConvertIgmpSnoopingMrouterInterface()
        {
            // Port names are changed first, while the line still starts with 'igmp snooping
            // mrouter interface'; the rename on the next line adds the 'ip ' prefix.
            ReplaceParameter(@"(?<FORWARD>igmp snooping mrouter interface )(?<PARAM>ge)(?<BACKWARD>.*)", "port1.", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            ReplaceCommand(@"igmp snooping mrouter interface", "ip igmp snooping mrouter interface", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 36. igmp snooping querier
        /// </summary>
        private void ConvertIgmpSnoopingQuerier()
        {
            ReplaceCommand(@"igmp snooping querier", "ip igmp snooping querier", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 37. igmp snooping query-interval
        /// </summary>
        private void ConvertIgmpSnoopingQueryInterval()
        {
            ReplaceCommand(@"igmp snooping query-interval", "ip igmp snooping query-interval", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 38. no igmp snooping check ttl
        /// </summary>
        private void ConvertNoIgmpSnoopingCheckTtl()
        {
            ReplaceCommand(@"no igmp snooping check ttl", "ip igmp snooping check ttl disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }
        /// <summary>
        /// 39. igmp snooping version
        /// </summary>
        private void ConvertIgmpSnoopingVersion()
        {
            ReplaceCommand(@"igmp snooping version", "ip igmp snooping version", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 40. access-list系
        /// </summary>
        private void ConvertAccessList()
        {
            // アクセスリストIDの変換設定
            AccessListPairingId();

            // Must follow pairing, which fills the three maps it reads; references to unpaired or
            // unplaced IDs are deleted here.
            AccessListConvertId();

            // Runs after the IDs are rewritten because AccessListConvertCommandAccessListIpv4
            // classifies lines by their destination ID.
            AccessListConvertCommand();

            // Runs after the command rewrite has turned 'ip access-group' and 'mac access-group'
            // into 'access-group'; the first such line found on a channel member port is moved to
            // the sa/po interface and removed from all its member ports.
            LogicalIfConvert("access-group \\d+ in", false, false);
        }

        /// <summary>
        /// 41. mls qos enable
        /// </summary>
        private void ConvertMlsQosEnable()
        {
            ReplaceCommand("mls qos enable", "qos enable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 42. mls qos trust
        /// </summary>
        private void ConvertMlsQosTrust()
        {
            ReplaceCommand("mls qos trust", "qos trust", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // existDefault and outputLanIf are both true: the qos trust line from the first member
            // port's section is copied to the logical interface and to every member port,
            // replacing what the members had; if that first section has none, every member loses
            // its line and nothing is added.
            LogicalIfConvert("qos trust", true, true);
        }

        /// <summary>
        /// 43. mls qos cos
        /// </summary>
        private void ConvertMlsQosCos()
        {
            ReplaceCommand("mls qos cos", "qos cos", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // Same handling as qos trust, applied to the renamed 'qos cos' lines.
            LogicalIfConvert("qos cos", true, true);
        }

        /// <summary>
        /// 44. service-policy input
        /// </summary>
        private void ConvertServicePolicyInput()
        {
            // service-policy input lines have no 'mls' prefix to rename; the first one found on a
            // member port moves to the logical interface only.
            LogicalIfConvert("service-policy input", false, false);
        }

        /// <summary>
        /// 45. mls qos cos-queue
        /// </summary>
        private void ConvertMlsQosCosQueue()
        {
            ReplaceCommand("mls qos cos-queue", "qos cos-queue", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 46. mls qos dscp-queue
        /// </summary>
        private void ConvertMlsQosDscpQueue()
        {
            ReplaceCommand("mls qos dscp-queue", "qos dscp-queue", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 47. mls qos wrr-weight
        /// </summary>
        private void ConvertMlsQosWrrWeight()
        {
            ReplaceCommand("mls qos wrr-weight", "qos wrr-weight", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 48. mls qos port-priority-queue
        /// </summary>
        private void ConvertMlsQosPortPriorityQueue()
        {
            ReplaceCommand("mls qos port-priority-queue", "qos port-priority-queue", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // Same handling as qos trust, applied to the renamed port-priority-queue lines.
            LogicalIfConvert("qos port-priority-queue", true, true);
        }

        /// <summary>
        /// 49. mls qos queue sent-from-cpu
        /// </summary>
        private void ConvertMlsQosQueueSentFromCpu()
        {
            ReplaceCommand("mls qos queue sent-from-cpu", "qos queue sent-from-cpu", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 50. flowcontrol threshold pause
        /// </summary>
        private void ConvertFlowcontrolThresholdPause()
        {
            // Deleted for every destination model and reported at INFO level.
            DeleteCommand("flowcontrol threshold pause", true, ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_DELETE_COMMAND);
        }

        /// <summary>
        /// 51. no mld snooping
        /// </summary>
        private void ConvertNoMldSnooping()
        {
            // The $ keeps the longer 'no mld snooping ...' forms out of this rename.
            ReplaceCommand(@"no mld snooping$", "ipv6 mld snooping disable", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 52. mld snooping fast-leave
        /// </summary>
        private void ConvertMldSnoopingFastLeave()
        {
            ReplaceCommand("mld snooping fast-leave", "ipv6 mld snooping fast-leave", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 53. mld snooping mrouter interface
        /// </summary>
        private void ConvertMldSnoopingMrouterInterface()
        {
            // Port names are changed first, while the line still starts with 'mld snooping mrouter
            // interface'; the next line adds the 'ipv6 ' prefix.
            ReplaceParameter(@"(?<FORWARD>mld snooping mrouter interface )(?<PARAM>ge)(?<BACKWARD>.*)", "port1.", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            ReplaceCommand(@"mld snooping mrouter interface", "ipv6 mld snooping mrouter interface", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 54. mld snooping querier
        /// </summary>
        private void ConvertMldSnoopingQuerier()
        {
            ReplaceCommand(@"mld snooping querier", "ipv6 mld snooping querier", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 55. mld snooping query-interval
        /// </summary>
        private void ConvertMldSnoopingQueryInterval()
        {
            ReplaceCommand(@"mld snooping query-interval", "ipv6 mld snooping query-interval", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 56. mld snooping version
        /// </summary>
        private void ConvertMldSnoopingVersion()
        {
            ReplaceCommand(@"mld snooping version", @"ipv6 mld snooping version", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// 57. interface ge1, interface vlan0.1 -> interface port1.1, interface vlan1
        /// </summary>
        private void ConvertInterfaceModeName()
        {
            // Runs near the end because the logical-interface passes look for 'interface geN'
            // section headers. Example: 'interface ge12' becomes 'interface port1.12'.
            ReplaceParameter(@"(?<FORWARD>interface )(?<PARAM>ge)(?<BACKWARD>.*)", "port1.", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // Example: 'interface vlan0.3' becomes 'interface vlan3'.
            ReplaceParameter(@"(?<FORWARD>interface )(?<PARAM>vlan0.)(?<BACKWARD>.*)", "vlan", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
        }

        /// <summary>
        /// アクセスリストの数値を対応するペアに変換先の数値を格納する
        /// </summary>
        private void AccessListPairingId()
        {
            // access-list... deny | permitの文を検索
            AccessListPairingIdAcl();
            // Primary allocation runs over all three line families first, each ID or name taking
            // the next slot of its own type in order of first appearance.
            AccessListPairingIdQosId();
            AccessListPairingIdQosName();

            // 変換先IDが割り当てられなかった項目に別の範囲からIDを割り当てる
            AccessListPairingIdFalseAcl();
            // Fallback runs only after every primary allocation, so overflow IDs take what is
            // left. Example: 60 'access-list' and 50 'ip-access-list' IDs from 1-99 fill
            // destination 1-99 with 99 of them; the last 11 ip-access-list IDs fail at first and
            // then borrow 100-110 from IPV4_STANDARD2, provided nothing else had used that range.
            AccessListPairingIdFalseQosId();
            AccessListPairingIdFalseQosName();
        }

        /// <summary>
        /// アクセスリストの数値を対応するペアに変換先の数値を格納する(access-list系)
        /// </summary>
        private void AccessListPairingIdAcl()
        {
            // access-list... deny の文を検索
            Regex accessListInfo = new Regex(@"^[ ]*access-list (?<ACLID>\d{1,4}) (deny|permit) (?<MAC>mac)?");
            // Requires a space after deny or permit; 'mac' directly after it marks a MAC list, and
            // up to four digits are read as the ID.
            for(int i = 0; i < myConfigList.Count; i++)
            {
                Match accessListInfoMatch = accessListInfo.Match(myConfigList[i].command);
                if (accessListInfoMatch.Success)
                {
                    bool errInt = false;
                    bool macFlag = false;

                    int aclId = Utility.str2int(accessListInfoMatch.Groups["ACLID"].Value, ref errInt);
                    if(accessListInfoMatch.Groups["MAC"].Value == "mac")
                    {
                        macFlag = true;
                    }

                    // Only the first line with a given ID allocates; later lines with the same ID
                    // reuse the stored pairing, and IDs that str2int flags as invalid are skipped.
                    if ((!errInt) && (!myAccessListIdPairAcl.ContainsKey(aclId)))
                    {
                        AccessList.DstId data = new AccessList.DstId();     // ペアID
                        // Example: 'access-list 150 permit mac any any' gives MAC1 and, if first,
                        // destination 2001; 'access-list 150 permit any' gives IPV4_EXTENDED1 and
                        // 800.
                        AccessList.INFO_TYPE infoType = AccessListCheckInfoTypeBySrcId(aclId, macFlag);    // 設定値の種別判定(IPｖ４通常・IPｖ４拡張・MAC・バインドなし等)

                        data.infoTypeGroup = AccessListCheckInfoTypeGroup(infoType);                // 設定値のグループ(IPｖ４通常・IPｖ４拡張・MAC)
                        // A full range is not an error yet: set false and id 0 mark the ID for the
                        // fallback pass.
                        if(myAccessListCurDstId[infoType] > myAccessListIdRange[infoType].dstMax)    // 変換先のＩＤが枠を飛び出さないか
                        {
                            data.set = false;       // IDが取得できない
                            data.id = 0;
                        }
                        else
                        {
                            data.set = true;                 // IDが取得できる
                            data.id = myAccessListCurDstId[infoType];
                            // Advancing the shared counter reserves this slot for this ID alone.
                            myAccessListCurDstId[infoType]++;
                        }

                        myAccessListIdPairAcl[aclId] = data;
                    }
                }
            }
        }

        /// <summary>
        /// アクセスリストの数値を対応するペアに変換先の数値を格納する(ip-access-list系)
        /// </summary>
        private void AccessListPairingIdQosId()
        {
            // access-list... deny の文を検索
            Regex accessListInfo = new Regex(@"^[ ]*(?<IPMAC>ip|mac)-access-list (?<ACLID>\d{1,4}) (deny|permit)");
            // Same allocation as for numbered access-lists, for 'ip-access-list N' and
            // 'mac-access-list N' lines; the IPMAC prefix supplies the mac flag.
            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match accessListInfoMatch = accessListInfo.Match(myConfigList[i].command);
                if (accessListInfoMatch.Success)
                {
                    bool errInt = false;
                    bool macFlag = false;

                    int aclId = Utility.str2int(accessListInfoMatch.Groups["ACLID"].Value, ref errInt);

                    if(accessListInfoMatch.Groups["IPMAC"].Value == "mac")
                    {
                        macFlag = true;
                    }

                    if ((!errInt) && (!myAccessListIdPairQosId.ContainsKey(aclId)))
                    {
                        AccessList.DstId data = new AccessList.DstId();     // ペアID
                        AccessList.INFO_TYPE infoType = AccessListCheckInfoTypeBySrcId(aclId, macFlag);    // 設定値の種別判定(IPｖ４通常・IPｖ４拡張・MAC・バインドなし等)

                        data.infoTypeGroup = AccessListCheckInfoTypeGroup(infoType);                // 設定値のグループ(IPｖ４通常・IPｖ４拡張・MAC)
                        if (myAccessListCurDstId[infoType] > myAccessListIdRange[infoType].dstMax)    // 変換先のＩＤが枠を飛び出さないか
                        {
                            data.set = false;       // IDが取得できない
                            data.id = 0;
                        }
                        else
                        {
                            data.set = true;                 // IDが取得できる
                            data.id = myAccessListCurDstId[infoType];
                            myAccessListCurDstId[infoType]++;
                        }

                        myAccessListIdPairQosId[aclId] = data;
                    }
                }
            }
        }

        /// <summary>
        /// アクセスリストの数値を対応するペアに変換先の数値を格納する(名前)
        /// </summary>
        private void AccessListPairingIdQosName()
        {
            // ip-access-list standard ... deny の文を検索
            Regex accessListInfo = new Regex(@"^[ ]*ip-access-list (?<ACLINFOTYPE>standard|extended|ipv6) (?<ACLNAME>\w{1,32}) (deny|permit)");
            // Names are 1-32 word characters followed by deny or permit; the keyword, not a
            // number, decides the type.
            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match accessListInfoMatch = accessListInfo.Match(myConfigList[i].command);
                if (accessListInfoMatch.Success)
                {
                    string aclName = accessListInfoMatch.Groups["ACLNAME"].Value;
                    string aclInfoType = accessListInfoMatch.Groups["ACLINFOTYPE"].Value;

                    // The first rule line naming a list allocates; later rules of the same list
                    // reuse the stored pairing.
                    if (!myAccessListIdPairQosName.ContainsKey(aclName))
                    {
                        AccessList.DstId data = new AccessList.DstId();     // ペアID
                        // For 'standard' and 'extended' the type switches to the second range once
                        // the first is used up at that moment, so early names get 1-99 or 800-899
                        // and later ones 100-799 or 900-1599.
                        AccessList.INFO_TYPE infoType = AccessListCheckInfoTypeByInfoTypeStr(aclInfoType);    // 設定値の種別判定(IPｖ４通常・IPｖ４拡張・MAC・バインドなし等)

                        data.infoTypeGroup = AccessListCheckInfoTypeGroup(infoType);                // 設定値のグループ(IPｖ４通常・IPｖ４拡張・MAC)
                        // The check can still fail, e.g. for 'ipv6' once 3001-3700 is full; the
                        // fallback then tries IPV6_NOTBIND.
                        if (myAccessListCurDstId[infoType] > myAccessListIdRange[infoType].dstMax)    // 変換先のＩＤが枠を飛び出さないか
                        {
                            data.set = false;       // IDが取得できない
                            data.id = 0;
                        }
                        else
                        {
                            data.set = true;                 // IDが取得できる
                            data.id = myAccessListCurDstId[infoType];
                            myAccessListCurDstId[infoType]++;
                        }

                        myAccessListIdPairQosName[aclName] = data;
                    }
                }
            }
        }

        // access-listペアIDに振り分けられていない項目にも変換後のIDを振り当てる (ACL番号)
        private void AccessListPairingIdFalseAcl()
        {
            // Only DstId fields change, not the dictionary itself, so assigning while enumerating
            // Keys is allowed.
            foreach(int aclId in myAccessListIdPairAcl.Keys)
            {
                // Only IDs the primary pass could not place are touched; their group was stored
                // when they were paired.
                if(!myAccessListIdPairAcl[aclId].set)
                {
                    AccessList.INFO_TYPE_GROUP myGroup = myAccessListIdPairAcl[aclId].infoTypeGroup;

                    // インフォグループに属する順番で突っ込める種別を順番に調べて突っ込む
                    foreach(AccessList.INFO_TYPE type in myAccessListinfoTypeGroup[myGroup])
                    {
                        // Types are tried in the group's list order, including the type that
                        // already failed, which is skipped because its counter is past dstMax;
                        // when every type of the group is full, set stays false and
                        // AccessListConvertIdAcl later deletes the lines using this ID.
                        if(myAccessListCurDstId[type] <= myAccessListIdRange[type].dstMax)
                        {
                            myAccessListIdPairAcl[aclId].id = myAccessListCurDstId[type];
                            myAccessListIdPairAcl[aclId].set = true;
                            myAccessListCurDstId[type]++;
                            break;
                        }
                    }
                }
            }
        }

        // ip/mac access-listペアIDに振り分けられていない項目にも変換後のIDを振り当てる (aceess-list番号)
        private void AccessListPairingIdFalseQosId()
        {
            // Same fallback as for numbered access-lists, applied to the ip/mac-access-list map.
            foreach (int aclId in myAccessListIdPairQosId.Keys)
            {
                if (!myAccessListIdPairQosId[aclId].set)
                {
                    AccessList.INFO_TYPE_GROUP myGroup = myAccessListIdPairQosId[aclId].infoTypeGroup;

                    // インフォグループに属する順番で突っ込める種別を順番に調べて突っ込む
                    foreach (AccessList.INFO_TYPE type in myAccessListinfoTypeGroup[myGroup])
                    {
                        if (myAccessListCurDstId[type] <= myAccessListIdRange[type].dstMax)
                        {
                            myAccessListIdPairQosId[aclId].id = myAccessListCurDstId[type];
                            myAccessListIdPairQosId[aclId].set = true;
                            myAccessListCurDstId[type]++;
                            break;
                        }
                    }
                }
            }
        }

        // ip/mac access-listペアIDに振り分けられていない項目にも変換後のIDを振り当てる (aceess-list名前)
        private void AccessListPairingIdFalseQosName()
        {
            // Same fallback again, applied to named lists.
            foreach (string name in myAccessListIdPairQosName.Keys)
            {
                if (!myAccessListIdPairQosName[name].set)
                {
                    AccessList.INFO_TYPE_GROUP myGroup = myAccessListIdPairQosName[name].infoTypeGroup;

                    // インフォグループに属する順番で突っ込める種別を順番に調べて突っ込む
                    foreach (AccessList.INFO_TYPE type in myAccessListinfoTypeGroup[myGroup])
                    {
                        if (myAccessListCurDstId[type] <= myAccessListIdRange[type].dstMax)
                        {
                            myAccessListIdPairQosName[name].id = myAccessListCurDstId[type];
                            myAccessListIdPairQosName[name].set = true;
                            myAccessListCurDstId[type]++;
                            break;
                        }
                    }
                }
            }
        }

        // 対応するペアからIDを差し替える
        private void AccessListConvertId()
        {
            // Each call rewrites the lines of one family from its own map.
            AccessListConvertIdAcl();
            AccessListConvertIdQosID();
            // Names become numbers here; values that are already numeric, including those
            // AccessListConvertIdQosID has just written, are skipped by the guard in that method.
            AccessListConvertIdQosName();
        }

        // 対応するペアからIDを差し替える(access-list系)
        private void AccessListConvertIdAcl()
        {
            // Five line forms that carry a numbered access-list ID; each pattern keeps leading
            // spaces, the text before the ID and the text after it, so only the number changes.
            Dictionary<string ,Regex> convertTargetCmd = new Dictionary<string, Regex>      // 変換したい文字列のリスト(前と後ろで分割)
            {
                ["al"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>access-list )(?<SRCID>\d+)(?<BACKWARD> (deny|permit).*)"),
                ["alr"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>access-list )(?<SRCID>\d+)(?<BACKWARD> remark.*)"),
                ["iag"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>ip access-group )(?<SRCID>\d+)(?<BACKWARD>.*)"),
                ["mag"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>mac access-group )(?<SRCID>\d+)(?<BACKWARD>.*)"),
                ["mal"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>match (ip|mac) access-list )(?<SRCID>\d+)(?<BACKWARD>.*)")
            };

            for (int i = 0; i < myConfigList.Count; i++)
            {
                // At most one pattern applies per line because every handled case ends in break.
                foreach (string key in convertTargetCmd.Keys)
                {
                    Match match = convertTargetCmd[key].Match(myConfigList[i].command);
                    if (match.Success)
                    {
                        bool errInt = false;

                        string blank = match.Groups["BLANK"].Value;         // 行頭の空白
                        string forward = match.Groups["FORWARD"].Value;     // 入力コマンドの前部
                        string srcId = match.Groups["SRCID"].Value;         // 変更元ID
                        string backward = match.Groups["BACKWARD"].Value;   // 入力コマンドの後部

                        // The ID is \d+, so parsing normally succeeds; the map lookups below
                        // decide what happens to the line.
                        int srcIntId = Utility.str2int(srcId, ref errInt);

                        // ペアに変換前のIDが登録されていない場合
                        if (!myAccessListIdPairAcl.ContainsKey(srcIntId))
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_UNDEFINED);
                            // A reference to an ID that no 'access-list N deny|permit' line
                            // defined, including a remark-only list, is removed with an ERROR
                            // warning, e.g. 'ip access-group 55 in' when access-list 55 has no
                            // rules.
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            // Decrementing before break makes the for loop's increment land on the
                            // line that moved into this index.
                            i--;
                            break;
                        }

                        // 変換後のIDが設定できない場合
                        if (!myAccessListIdPairAcl[srcIntId].set)
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_LIMIT);
                            // The ID was seen but no destination slot was left even after
                            // fallback, so the line is removed with the limit warning.
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            i--;
                            break;
                        }


                        // 変換後のID用意
                        int dstIntId = myAccessListIdPairAcl[srcIntId].id;
                        string dstId = dstIntId.ToString();

                        // 情報アイテムの変換はあるがナンバードアクセスリストかつ、IDの値が変更される場合は変更情報リストアップ
                        // ナンバードアクセスリスト以外の場合はIDは挿入しないため、注意喚起はしない
                        if (key == "al")
                        {
                            // Only the defining 'access-list' rule lines report the renumbering,
                            // and only when the number changes: 150 becoming 800 adds '
                            // (150->800)', while remarks and references change silently.
                            if(srcIntId != dstIntId)
                            {
                                SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_ACCESS_LIST_CHANGE, String.Format(" ({0}->{1})", srcIntId, dstIntId));
                            }
                        }

                        // オリジナルとは別物をつくるため
                        string result = blank + forward + dstId + backward;

                        // Logged against the source line, so it merges with earlier changes to the
                        // same line.
                        SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);

                        myConfigList[i].command = result;
                        break;
                    }
                }
            }
        }

        // 対応するペアからIDを差し替える(ip-access-list系)
        private void AccessListConvertIdQosID()
        {
            // Numbered ip-access-list and mac-access-list lines plus the 'match access-group N'
            // references to them.
            Dictionary<string, Regex> convertTargetCmd = new Dictionary<string, Regex>      // 変換したい文字列のリスト(前と後ろで分割)
            {
                ["ial"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>ip-access-list )(?<SRCID>\d+)(?<BACKWARD>.*)"),
                ["mal"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>mac-access-list )(?<SRCID>\d+)(?<BACKWARD>.*)"),
                ["mag"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>match access-group )(?<SRCID>\d+)(?<BACKWARD>.*)")
            };

            for (int i = 0; i < myConfigList.Count; i++)
            {
                foreach (string key in convertTargetCmd.Keys)
                {
                    Match match = convertTargetCmd[key].Match(myConfigList[i].command);
                    if (match.Success)
                    {
                        bool errInt = false;

                        string blank = match.Groups["BLANK"].Value;         // 行頭の空白
                        string forward = match.Groups["FORWARD"].Value;     // 入力コマンドの前部
                        string srcId = match.Groups["SRCID"].Value;         // 変更元ID
                        string backward = match.Groups["BACKWARD"].Value;   // 入力コマンドの後部

                        int srcIntId = Utility.str2int(srcId, ref errInt);

                        // ペアに変換前のIDが登録されていない場合
                        if (!myAccessListIdPairQosId.ContainsKey(srcIntId))
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_UNDEFINED);
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            i--;
                            break;
                        }

                        // 変換後のIDが設定できない場合
                        if (!myAccessListIdPairQosId[srcIntId].set)
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_LIMIT);
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            i--;
                            break;
                        }


                        // 変換後のID用意
                        int dstIntId = myAccessListIdPairQosId[srcIntId].id;
                        string dstId = dstIntId.ToString();

                        // 情報アイテムの変換はあるがナンバードアクセスリストかつ、IDの値が変更される場合は変更情報リストアップ
                        // ナンバードアクセスリスト以外の場合はIDは挿入しないため、注意喚起はしない
                        if ((key == "ial") || (key == "mal"))
                        {
                            if (srcIntId != dstIntId)
                            {
                                SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_ACCESS_LIST_CHANGE, String.Format(" ({0}->{1})", srcIntId, dstIntId));
                            }
                        }

                        // オリジナルとは別物をつくるため
                        string result = blank + forward + dstId + backward;

                        SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);

                        myConfigList[i].command = result;
                        break;
                    }
                }
            }
        }

        // 対応するペアからIDを差し替える(acces-list名前)
        private void AccessListConvertIdQosName()
        {
            // Named-list definitions of each keyword plus 'match access-group' references; \S+
            // also matches numbers, which the guard below leaves alone.
            Dictionary<string, Regex> convertTargetCmd = new Dictionary<string, Regex>      // 変換したい文字列のリスト(前と後ろで分割)
            {
                ["ials"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>ip-access-list standard )(?<NAME>\S+)(?<BACKWARD>.*)"),
                ["iale"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>ip-access-list extended )(?<NAME>\S+)(?<BACKWARD>.*)"),
                ["iali"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>ip-access-list ipv6 )(?<NAME>\S+)(?<BACKWARD>.*)"),
                ["mag"] = new Regex(@"^(?<BLANK>[ ]*)(?<FORWARD>match access-group )(?<NAME>\S+)(?<BACKWARD>.*)")
            };

            for (int i = 0; i < myConfigList.Count; i++)
            {
                foreach (string key in convertTargetCmd.Keys)
                {
                    Match match = convertTargetCmd[key].Match(myConfigList[i].command);
                    if (match.Success)
                    {
                        string blank = match.Groups["BLANK"].Value;         // 行頭の空白
                        string forward = match.Groups["FORWARD"].Value;     // 入力コマンドの前部
                        string srcName = match.Groups["NAME"].Value;         // 変更元ID
                        string backward = match.Groups["BACKWARD"].Value;   // 入力コマンドの後部

                        // 変更元IDが数値だった場合は変換しない
                        if (Regex.IsMatch(srcName, @"^\d+$"))
                        {
                            // A numeric value here is already an ID, often one
                            // AccessListConvertIdQosID has just written, so the line is kept as it
                            // is.
                            break;
                        }

                        // ペアに変換前のIDが登録されていない場合
                        if (!myAccessListIdPairQosName.ContainsKey(srcName))
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_UNDEFINED);
                            // A definition or 'match access-group NAME' whose name was never
                            // paired is removed with an ERROR warning.
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            i--;
                            break;
                        }

                        // 変換後のIDが設定できない場合
                        if (!myAccessListIdPairQosName[srcName].set)
                        {
                            // 要修正リストアップ
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_ACCESS_LIST_LIMIT);
                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            i--;
                            break;
                        }


                        // 変換後のID用意
                        int dstIntId = myAccessListIdPairQosName[srcName].id;
                        // The name is replaced by the allocated number: 'ip-access-list standard
                        // WEB permit any' becomes 'ip-access-list standard 1 permit any' if WEB
                        // was paired while the IPV4_STANDARD1 counter stood at 1.
                        string dstName = dstIntId.ToString();

                        // 情報アイテムの変換はあるが注意喚起
                        // ナンバードアクセスリスト以外の場合はIDは挿入しないため、注意喚起はしない
                        if ((key == "ials") || (key == "iale") || (key == "iali"))
                        {
                            // Every rule line of a named list reports the name-to-number change,
                            // e.g. ' (WEB->1)', so a list with several rules yields several INFO
                            // entries.
                            SetErrInfo(myConfigList[i], ErrorInfo.LEVEL.INFO, ErrorInfo.TYPE.INFO_ACCESS_LIST_NAME, String.Format(" ({0}->{1})", srcName, dstIntId));
                        }

                        // オリジナルとは別物をつくるため
                        string result = blank + forward + dstName + backward;

                        SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);

                        myConfigList[i].command = result;
                        break;
                    }
                }
            }
        }

        // access-list系のコマンド変更処理
        private void AccessListConvertCommand()
        {
            // IPv4 標準アクセスリストの追記と情報入手
            AccessListConvertCommandAccessListIpv4(true);

            // アクセスリストのmac設定を消す
            DeleteParameter(@"(?<FORWARD>access-list \d+ (deny|permit))(?<PARAM> mac)(?<BACKWARD>.*)", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

            // remark->description
            ReplaceParameter(@"(?<FORWARD>access-list \d+ )(?<PARAM>remark)(?<BACKWARD>.*)", "description", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

            // 変更
            ReplaceCommand("(ip|mac) access-group", @"access-group", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

            // matchにip|macを追記するコマンドを削除する
            DeleteParameter(@"(?<FORWARD>match)(?<PARAM> (ip|mac))(?<BACKWARD> access-list.*)", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

            // ip-access-listにtypeを追記するコマンドを削除する
            DeleteParameter(@"(?<FORWARD>ip-access-list)(?<PARAM> (standard|extended|ipv6))(?<BACKWARD>.*)", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

            // IPv4 標準アクセスリストの形式を変換
            AccessListConvertCommandAccessListIpv4(false);

            // 変更
            ReplaceCommand(@"(ip|mac)-access-list", @"access-list", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);
            // After this rename the qos references read 'match access-list N', the same form the
            // earlier DeleteParameter produced from 'match ip access-list N'.
            ReplaceCommand(@"match access-group", @"match access-list", false, ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE.ERROR_PASSWORD);

        }

        // access-list系のコマンド変更処理(IPv4標準限定)
        private void AccessListConvertCommandAccessListIpv4(bool acl)
        {
            // With acl true the pattern targets numbered 'access-list' lines and runs before the
            // mac and keyword removals; with false it targets 'ip-access-list N' lines, which only
            // carry the ID right after the keyword once 'standard', 'extended' or 'ipv6' has been
            // removed. Both require the line to end after one or two source tokens, so longer
            // rules are not touched.
            Regex accessListIpv4;

            if (acl)
            {
                accessListIpv4 = new Regex(@"^(?<BLANK>[ ]*)access-list (?<ID>\d+) (?<ACTION>deny|permit) (?<SRCINFO>\S+(?<SECOND> \S+)?)$");
            }
            else
            {
                accessListIpv4 = new Regex(@"^(?<BLANK>[ ]*)ip-access-list (?<ID>\d+) (?<ACTION>deny|permit) (?<SRCINFO>\S+(?<SECOND> \S+)?)$");
            }

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = accessListIpv4.Match(myConfigList[i].command);
                if (match.Success)
                {
                    string blank = match.Groups["BLANK"].Value;         // 行頭の空白
                    string id = match.Groups["ID"].Value;               // ID
                    string action = match.Groups["ACTION"].Value;       // 動作
                    string srcinfo = match.Groups["SRCINFO"].Value;     // 送信元情報
                    string second = match.Groups["SECOND"].Value;   // 第二パラメータ

                    bool errInt = false;
                    int intID = Utility.str2int(id, ref errInt);


                    // IDs that str2int flags as invalid are skipped.
                    if (!errInt)    // IDが数値ではない場合は対象外
                    {
                        // Classification uses destination ranges because the IDs have already been
                        // renumbered: 800 maps to IPV4_EXTENDED1 and 3001 to IPV6.
                        AccessList.INFO_TYPE accessListType = AccessListCheckInfoTypeByDstId(intID);    // アクセスリストの種別

                        // Every IPv4 type passes, including the extended and NOTBIND ranges, as
                        // long as the line has the short form; IPv6 and MAC IDs are left
                        // unchanged.
                        if (AccessListCheckInfoTypeGroup(accessListType) == AccessList.INFO_TYPE_GROUP.IPV4)  // IPｖ４なら通過
                        {
                            string[] cmds;      // 連結する文字列の配列

                            // 送信元が単一アドレスの場合は"host"を付けて解釈させる
                            if (srcinfo != "any" && second == "")
                            {
                                // A single source token other than 'any' becomes a host match in
                                // the source position: 'access-list 5 deny <addr>' becomes
                                // 'access-list 5 deny any host <addr> any'.
                                cmds = new string[]
                                {
                                    "access-list", id, action, "any", "host", srcinfo, "any"
                                };
                            }
                            else
                            {
                                // 'any', or an address with a second token, is placed as it is:
                                // 'access-list 5 permit <addr> <wildcard>' becomes 'access-list 5
                                // permit any <addr> <wildcard> any', and 'permit any' becomes
                                // 'permit any any any'.
                                cmds = new string[]
                                {
                                    "access-list", id, action, "any", srcinfo, "any"        // 拡張ナンバードアクセスリスト式に合わせて"any"を挿入
                                };
                            }
                            // The output always starts with 'access-list', so ip-access-list lines
                            // matched here are already renamed and the later rename has nothing
                            // left to do for them.
                            string result = blank + string.Join(" ", cmds); // 連結したのち空白をいれて元に戻す

                            SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);

                            myConfigList[i].command = result;
                        }
                    }
                }
            }
        }

        // ＩＤによる情報アイテムの種類判別メソッド
        private AccessList.INFO_TYPE AccessListCheckInfoTypeBySrcId(int srcId, bool mac)
        {
            // The first type whose source range holds the ID and whose group agrees with the mac
            // flag wins: 2500 with the flag gives MAC2, without it IPV4_EXTENDED2.
            foreach(AccessList.INFO_TYPE check in myAccessListIdRange.Keys)
            {
                if((srcId >= myAccessListIdRange[check].srcMin) && (srcId <= myAccessListIdRange[check].srcMax))
                {
                    if(
                        ((mac) && (AccessListCheckInfoTypeGroup(check) == AccessList.INFO_TYPE_GROUP.MAC)) ||                       // MACの場合はMACグループの種別のみ
                        ((!mac) && (AccessListCheckInfoTypeGroup(check) != AccessList.INFO_TYPE_GROUP.MAC))                         // MAC以外の場合はMAC以外のグループの種別のみ
                      )
                        return check;
                }
            }

            // Reached when no range fits, e.g. 500, or 50 with the mac flag; such IDs are then
            // paired as IPV4_STANDARD1.
            return AccessList.INFO_TYPE.IPV4_STANDARD1;    // ここにくることはないがエラー用
        }

        // アクセスリストの情報アイテムの種類判別メソッド
        private AccessList.INFO_TYPE AccessListCheckInfoTypeByDstId(int dstId)
        {
            // Destination ranges do not overlap, so at most one type can match.
            foreach (AccessList.INFO_TYPE check in myAccessListIdRange.Keys)
            {
                if ((dstId >= myAccessListIdRange[check].dstMin) && (dstId <= myAccessListIdRange[check].dstMax))
                {
                    return check;
                }
            }

            // Returned for IDs outside 1-4000, such as 0 or 4001.
            return AccessList.INFO_TYPE.IPV4_STANDARD1;    // ここにくることはないがエラー用
        }

        // infoType文字列による情報アイテム判別メソッド
        private AccessList.INFO_TYPE AccessListCheckInfoTypeByInfoTypeStr(string infoTypeStr)
        {
            // The pairing regex only admits 'standard', 'extended' and 'ipv6', so this default
            // applies only to other strings.
            AccessList.INFO_TYPE infoType = AccessList.INFO_TYPE.IPV4_STANDARD1;

            switch(infoTypeStr)
            {
                // 標準アクセスリスト用のアクセスリスト番号に空きがあった場合
                case "standard":
                    // Decided from the counter at the moment the name is paired, so names seen
                    // later can land in the second range.
                    if (myAccessListCurDstId[AccessList.INFO_TYPE.IPV4_STANDARD1] <= myAccessListIdRange[AccessList.INFO_TYPE.IPV4_STANDARD1].dstMax)
                    {
                        infoType = AccessList.INFO_TYPE.IPV4_STANDARD1;
                    }
                    else
                    {
                        infoType = AccessList.INFO_TYPE.IPV4_STANDARD2;
                    }
                    break;

                // 拡張アクセスリスト用のアクセスリスト番号に空きがあった場合
                case "extended":
                    if (myAccessListCurDstId[AccessList.INFO_TYPE.IPV4_EXTENDED1] <= myAccessListIdRange[AccessList.INFO_TYPE.IPV4_EXTENDED1].dstMax)
                    {
                        infoType = AccessList.INFO_TYPE.IPV4_EXTENDED1;
                    }
                    else
                    {
                        infoType = AccessList.INFO_TYPE.IPV4_EXTENDED2;
                    }
                    break;

                // IPV6
                case "ipv6":
                    // IPv6 names always start in IPV6; when that range is full the pairing marks
                    // them unset and the fallback tries IPV6_NOTBIND.
                    infoType = AccessList.INFO_TYPE.IPV6;
                    break;
            }

            return infoType;
        }

        /// <summary>
        /// 情報アイテムのグループ取得判別メソッド
        /// </summary>
        /// <param name="infoType"> infoTypeの値 </param>
        /// <returns> グループの値 </returns>
        private AccessList.INFO_TYPE_GROUP AccessListCheckInfoTypeGroup(AccessList.INFO_TYPE infoType)
        {
            // Returns the first group whose list holds the type; each type is listed in exactly
            // one group, so the answer is unique.
            foreach(AccessList.INFO_TYPE_GROUP search in myAccessListinfoTypeGroup.Keys)
            {
                if(myAccessListinfoTypeGroup[search].Contains(infoType))
                {
                    return search;
                }
            }

            // Only reached for a type listed in no group.
            return AccessList.INFO_TYPE_GROUP.IPV4; // ここにくることはないがエラー用
        }

        /// <summary>
        /// 論理インタフェース初期化
        /// </summary>
        private void LogicalIfInit()
        {
            // Creates one entry per LogicalIf.TYPE with an empty mapping, replacing any earlier
            // state.
            foreach(LogicalIf.TYPE type in Enum.GetValues(typeof(LogicalIf.TYPE)))
            {
                myLogicalIf[type] = new LogicalIf();
                myLogicalIf[type].mapping = new Dictionary<int, List<int>>();
            }

            // The prefixes must be set before LogicalIfCreateMapping, whose section patterns are
            // built from them.
            myLogicalIf[LogicalIf.TYPE.SA].ifStr = Constants.SA_INTERFACE_STR;
            myLogicalIf[LogicalIf.TYPE.PO].ifStr = Constants.PO_INTERFACE_STR;

            // 論理I/Fの対応作成
            LogicalIfCreateMapping();
        }

        /// <summary>
        /// 論理I/Fの対応作成
        /// （どの論理I/Fにどの物理I/Fが属するかをリスト化）
        /// </summary>
        private void LogicalIfCreateMapping()
        {
            // geNum carries the port number of the most recent 'interface geN' header to the lines
            // that follow, so a channel-group line is credited to that port.
            int geNum = 0;
            int saNum;
            int poNum;

            Regex reg_interface = new Regex(@"^[ ]*interface ge(?<GENUM>\d+)");     // インターフェース
            Regex reg_static = new Regex(@"^[ ]*static-channel-group (?<SANUM>\d+)");   // スタティック集約の設定
            // 'channel-group' is anchored at the line start, so a 'static-channel-group' line
            // never matches this pattern; the static test also comes first in the if chain.
            Regex reg_lacp = new Regex(@"^[ ]*channel-group (?<PONUM>\d+)");        // LACP集約の設定

            // saX/poX初期化
            LogicalIfInitMapping();

            // 論理IFと物理IFの対応表を作成する
            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match_Interface = reg_interface.Match(myConfigList[i].command);  // インターフェースがみつかる
                Match match_Static = reg_static.Match(myConfigList[i].command);  // スタティックがみつかる
                Match match_Lacp = reg_lacp.Match(myConfigList[i].command);    // LACPがみつかる

                if (match_Interface.Success)     // インターフェース表記の場合はgeXを探す
                {
                    geNum = int.Parse(match_Interface.Groups["GENUM"].Value);
                }
                else if (match_Static.Success)   // スタティック集約の場合はsaXの対応リストに追記
                {
                    saNum = int.Parse(match_Static.Groups["SANUM"].Value);

                    // 対応リストが作成されていた場合
                    if (myLogicalIf[LogicalIf.TYPE.SA].mapping.ContainsKey(saNum))
                    {
                        // Only logical numbers that have their own 'interface saN' section are
                        // recorded. Example: 'interface ge3' followed by 'static-channel-group 2',
                        // with an 'interface sa2' section present, gives mapping[2] = [3].
                        myLogicalIf[LogicalIf.TYPE.SA].mapping[saNum].Add(geNum);
                    }
                }
                else if (match_Lacp.Success)     // LACP集約の場合はpoXの対応リストに追記
                {
                    poNum = int.Parse(match_Lacp.Groups["PONUM"].Value);

                    // 対応リストが作成されていた場合
                    if (myLogicalIf[LogicalIf.TYPE.PO].mapping.ContainsKey(poNum))
                    {
                        // Same for LACP groups, which need an 'interface poN' section.
                        myLogicalIf[LogicalIf.TYPE.PO].mapping[poNum].Add(geNum);
                    }
                }
            }
        }

        /// <summary>
        /// 論理インタフェースとそれに属している物理インタフェース番号から、
        /// 対応を作成
        /// </summary>
        private void LogicalIfInitMapping()
        {
            int ifNum;

            foreach (LogicalIf.TYPE type in Enum.GetValues(typeof(LogicalIf.TYPE)))
            {
                // Builds 'interface sa' or 'interface po' followed by digits from ifStr; each
                // header found creates an empty member list for that number.
                Regex reg_interface = new Regex(@"^[ ]*interface " + myLogicalIf[type].ifStr + @"(?<IFNUM>\d+)");     // 論理インターフェースがみつかる

                for (int i = 0; i < myConfigList.Count; i++)
                {
                    Match match_If = reg_interface.Match(myConfigList[i].command);  // 論理インターフェースがみつかる

                    if (match_If.Success)     // 論理インターフェース表記の場合は論理インターフェース番号を取得
                    {
                        ifNum = int.Parse(match_If.Groups["IFNUM"].Value);

                        // 論理インターフェース番号と新しいList
                        myLogicalIf[type].mapping[ifNum] = new List<int>();
                    }
                }
            }
        }

        /// <summary>
        /// 論理インタフェース位置のコンフィグ確認&出力
        /// </summary>
        /// <param ref="cmd"> 抽出するコマンド </param>
        /// <param ref="existDefault"> XXXに変わる論理インタフェース未作成時に挿入するか否か </param>
        /// <param ref="outputLanIf"> 挿入する際に物理インタフェースにも書き込むべきか </param>
        private void LogicalIfConvert(string cmd, bool existDefault, bool outputLanIf)
        {
            // Works one logical interface at a time: fetch the command from its member ports,
            // delete it from every member port, then add the fetched line to the logical interface
            // and, when outputLanIf is true, back into each member port. cmd is used as a regex
            // prefix, so 'access-group \d+ in' matches any number.
            string replacementNewCmd;

            // 論理IF配下の物理IFにあるコマンドを取得し
            // 同じ物理IFで既に記述しているものは行削除
            // 論理IFコマンドを(不足していれば)挿入

            foreach (LogicalIf.TYPE ifType in Enum.GetValues(typeof(LogicalIf.TYPE)))
            {
                // Logical interfaces without any member port get null from both getters and are
                // left untouched.
                foreach (int ifNum in myLogicalIf[ifType].mapping.Keys)
                {
                    // Patternに応じた差し替え文取得
                    if (existDefault)   // default取得モード
                    {
                        // Returns the command from the first member port's section, '' when that
                        // section ends without it, or null when no member port header exists.
                        replacementNewCmd = LogicalIfGetLowerConfigExistDefault(ifType, ifNum, cmd);
                    }
                    else                // 通常取得モード
                    {
                        // Returns the first matching line inside any member port section, or null.
                        replacementNewCmd = LogicalIfGetLowerConfig(ifType, ifNum, cmd);
                    }

                    // 差し替え文がnullでなかったら（サブコマンドが論理IF配下に存在し，かつdefault設定のパターン）
                    if (replacementNewCmd != null)
                    {
                        // Deletion runs before the additions, so each member section ends up with
                        // only the copy LogicalIfAddCommandLanIf inserts.
                        LogicalIfDeleteCommand(ifType, ifNum, cmd);     // 同じネットワークアドレスの物理IF配下のqos cosを削除
                        // '' means the first member port uses the default, so the members lose
                        // their lines and nothing is added.
                        if (replacementNewCmd != "")
                        {
                            if (outputLanIf)
                            {
                                // The fetched text keeps its indentation and is inserted as it is.
                                LogicalIfAddCommandLanIf(ifType, ifNum, replacementNewCmd);     // 置き換え文を論理IFの物理配下に入力
                            }
                            LogicalIfAddCommand(ifType, ifNum, replacementNewCmd);          // 置き換え文を論理IF配下で入力
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 論理IFの配下の物理IFと同じIF配下にある設定値を取得
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="cmd"> 探したいコマンド文字列(正規変換式書きません) </param>
        /// <returns></returns>
        private string LogicalIfGetLowerConfig(LogicalIf.TYPE type, int ifNum, string cmd)
        {
            int geNum = 0;

            // それぞれ数字の乗った設定値検索正規表現
            Regex intface = new Regex(@"^[ ]*interface ge(?<GENUM>\d+)");    // interface geXを探す
            // cmd is placed into the pattern unescaped, so it may itself be a regular expression.
            Regex qosCos = new Regex( @"^[ ]*" + cmd);   // qos cosを探す
            Regex endInterface = new Regex(@"^[ ]*!");                          // ファイルの終わり

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match intfaceMatch = intface.Match(myConfigList[i].command);    // interfaceがみつかる
                Match qosCosMatch = qosCos.Match(myConfigList[i].command);      // qos cosがみつかる
                Match endInterfaceMatch = endInterface.Match(myConfigList[i].command);    // Configの終わり(!)がみつかる

                // The order of the if chain matters: a header line is never tested as the command,
                // and a '!' line only resets the port.
                if (intfaceMatch.Success)                           // interfaceはgeXしかないが、一応
                {
                    // 物理IFを取得
                    geNum = int.Parse(intfaceMatch.Groups["GENUM"].Value);
                }
                else if (qosCosMatch.Success)
                {
                    // 残して良いかのチェック
                    if (LogicalIfCheckLanIf(type, ifNum, geNum))
                    {
                        // The whole original line is returned, leading spaces included.
                        return myConfigList[i].command;
                    }
                }
                else if (endInterfaceMatch.Success)                 // qos masterより早くinterfaceの終わり!を見つけてしまったら
                {
                    // Lines after a '!' belong to no port, so commands there are never taken as
                    // member commands.
                    geNum = 0; // 何もない状態にする
                }
            }

            return null;    // 論理IF配下にsubコマンドがない
        }

        /// <summary>
        /// 論理IFの配下の物理IFと同じIF配下にある設定値を取得(無かったらdefault値)
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="cmd"> 探したいコマンド文字列(正規変換式書きません) </param>
        /// <returns></returns>
        private string LogicalIfGetLowerConfigExistDefault(LogicalIf.TYPE type, int ifNum, string cmd)
        {
            // findIt is set at the first member port header and never cleared, so only that first
            // member's section decides the result.
            bool findIt = false;    // サブコマンドが見つかったかどうか(default対応)
            int geNum = 0;

            // それぞれ数字の乗った設定値検索正規表現
            Regex intface = new Regex(@"^[ ]*interface ge(?<GENUM>\d+)");    // interface geXを探す
            Regex qosCos = new Regex(@"^[ ]*" + cmd);   // qos cosを探す
            Regex endInterface = new Regex(@"^[ ]*!");                          // ファイルの終わり

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match intfaceMatch = intface.Match(myConfigList[i].command);    // interfaceがみつかる
                Match qosCosMatch = qosCos.Match(myConfigList[i].command);      // qos cosがみつかる
                Match endInterfaceMatch = endInterface.Match(myConfigList[i].command);    // Configの終わり(!)がみつかる

                if (intfaceMatch.Success)                           // interfaceはgeXしかないが、一応
                {
                    // 物理IFを取得
                    geNum = int.Parse(intfaceMatch.Groups["GENUM"].Value);
                    if (LogicalIfCheckLanIf(type, ifNum, geNum))
                    {
                        findIt = true;
                    } 
                }
                else if (qosCosMatch.Success)
                {
                    if(findIt)
                    {
                        return myConfigList[i].command;
                    }
                }
                else if (endInterfaceMatch.Success)                 // qos masterより早くinterfaceの終わり!を見つけてしまったら
                {
                    if (findIt)
                    {
                        // The member section closed without the command, which counts as the
                        // default setting.
                        return "";  // default設定なので追記不要
                    }
                }
            }

            // null when no member port header was found, or when the first member's section has
            // neither the command nor a closing '!'.
            return null;    // 論理IF配下にsubコマンドがない
        }


        /// <summary>
        /// コマンドを削除
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="cmd"> 探したいコマンド文字列(正規変換式書きません) </param>
        private void LogicalIfDeleteCommand(LogicalIf.TYPE type, int ifNum, string cmd)
        {
            // Removes every matching line inside any member port section, keeping those of other
            // ports and those outside sections.
            int geNum = 0;

            // それぞれ数字の乗った設定値検索正規表現
            Regex intface = new Regex(@"^[ ]*interface ge(?<GENUM>\d+)");    // interface geXを探す
            Regex qosCos = new Regex(@"^[ ]*" + cmd);   // qos cosを探す
            Regex endInterface = new Regex(@"^[ ]*!");                          // ファイルの終わり

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match intfaceMatch = intface.Match(myConfigList[i].command);    // interfaceがみつかる
                Match qosCosMatch = qosCos.Match(myConfigList[i].command);      // qos cosがみつかる
                Match endInterfaceMatch = endInterface.Match(myConfigList[i].command);    // Configの終わり(!)がみつかる

                if (intfaceMatch.Success)                           // interfaceはgeXしかないが、一応
                {
                    // 物理IFを取得
                    geNum = int.Parse(intfaceMatch.Groups["GENUM"].Value);
                }
                else if (qosCosMatch.Success)
                {
                    // 削除していいかのチェック
                    if (LogicalIfCheckLanIf(type, ifNum, geNum))
                    {
                        SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                        myConfigList.RemoveAt(i);
                        // Step back so the line that moved into this index is checked next.
                        i--;
                    }
                }
                else if (endInterfaceMatch.Success)                 // qos masterより早くinterfaceの終わり!を見つけてしまったら
                {
                    geNum = 0; // 何もない状態にする
                }
            }
        }

        /// <summary>
        /// コンフィグ追記メソッド（論理IFの物理IFに追記するパターン）
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="cmd">追記するコマンド</param>
        private void LogicalIfAddCommandLanIf(LogicalIf.TYPE type, int ifNum, string cmd)
        {
            // Inserts cmd just before the '!' that closes each member port section, once per
            // section.
            int geNum = 0;

            // それぞれ数字の乗った設定値検索正規表現
            Regex intface = new Regex(@"^[ ]*interface ge(?<GENUM>\d+)");    // interface geXを探す
            Regex endInterface = new Regex(@"^[ ]*!");                          // ファイルの終わり

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match intfaceMatch = intface.Match(myConfigList[i].command);    // interfaceがみつかる
                Match endInterfaceMatch = endInterface.Match(myConfigList[i].command);    // Configの終わり(!)がみつかる

                if (intfaceMatch.Success)                           // interfaceはgeXしかないが、一応
                {
                    // 物理IFを取得
                    geNum = int.Parse(intfaceMatch.Groups["GENUM"].Value);
                }
                else if(endInterfaceMatch.Success)
                {
                    // SA/PO専用のGE番号だった場合追記したいコマンドを挿入して終了
                    if (LogicalIfCheckLanIf(type, ifNum, geNum))
                    {
                        Config config = new Config();
                        config.line = 0;
                        config.command = cmd;
                        SetDebugLog(DebugLog.TYPE.ADD, 0, null, cmd);
                        myConfigList.Insert(i, config);
                        // Moves onto the '!' now one index further down so the loop's increment
                        // passes it; resetting geNum keeps any later '!' from inserting again for
                        // this section.
                        i++;
                        geNum = 0; // 何もない状態にする
                    }
                }
            }
        }

        /// <summary>
        /// コンフィグ追記メソッド（論理IF位置に追記するパターン）
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="cmd">追記するコマンド</param>
        private void LogicalIfAddCommand(LogicalIf.TYPE type, int ifNum, string cmd)
        {
            // Adds cmd before the '!' closing the logical interface's own section, unless a line
            // starting with cmd is already there; without a matching header nothing is inserted.
            bool findIt = false;    // 対象の論理インタフェースを探しているかどうか

            // それぞれ数字の乗った設定値検索正規表現
            Regex intface = new Regex(@"^[ ]*interface " + myLogicalIf[type].ifStr + ifNum.ToString() + @"$");    // 論理interface XXXを探す
            // The $ in the header pattern keeps 'interface sa1' from matching 'interface sa10';
            // cmd here is the fetched line text, so the presence check looks for a line starting
            // with that text.
            Regex qosCos = new Regex(@"^[ ]*" + cmd);   // qos cosを探す
            Regex endInterface = new Regex(@"^[ ]*!");                          // ファイルの終わり

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match intfaceMatch = intface.Match(myConfigList[i].command);    // interfaceがみつかる
                Match qosCosMatch = qosCos.Match(myConfigList[i].command);      // qos cosがみつかる
                Match endInterfaceMatch = endInterface.Match(myConfigList[i].command);    // Configの終わり(!)がみつかる

                if (intfaceMatch.Success)                           // 論理interface XXXがみつかったらfindIt設定信号をON
                {
                    findIt = true;
                }
                else if (qosCosMatch.Success)                   // qos cosは残しておく
                {
                    // Once the header is seen, a line starting with the fetched text before the
                    // closing '!' means the section already has it.
                    if (findIt)     // 対象の論理インタフェースを探していて论理インタフェース配下にqos cosがあったら何もしない
                    {
                        return;
                    }
                }
                else if (endInterfaceMatch.Success)                 // qos masterより早くinterfaceの終わり!を見つけてしまったら
                {
                    if (findIt)     // 対象の論理インタフェースを探していて论理インタフェース配下にqos cosがなかったら
                    {
                        Config config = new Config();
                        config.line = 0;
                        config.command = cmd;
                        SetDebugLog(DebugLog.TYPE.ADD, 0, null, cmd);
                        myConfigList.Insert(i, config);
                        // Returns after the first insertion, so the logical section receives
                        // exactly one copy.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 論理IFのIF番号と、物理IFのGE番号から
        /// その物理IFがその論理IFに属しているかをチェック
        /// </summary>
        /// <param name="type"> 論理IFの種別 </param>
        /// <param name="ifNum"> 論理IF番号 </param>
        /// <param name="geNum"> 物理IF番号 </param>
        /// <returns></returns>
        private bool LogicalIfCheckLanIf(LogicalIf.TYPE type, int ifNum, int geNum)
        {
            // geNum 0 means the current line is outside any port section, so it never matches;
            // otherwise the member list is searched linearly.
            if(myLogicalIf[type].mapping.ContainsKey(ifNum) && (geNum != 0))
            {
                foreach(int search in myLogicalIf[type].mapping[ifNum])
                {
                    if(geNum == search)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 置き換え判定メソッド
        /// </summary>
        /// <param name="oldCmd"> 何を探すか(正規表現で) </param>
        /// <param name="newCmd"> 何に置き換えるか </param>
        /// <param name="outputErr"> 要修正表示の有無(置き換えで影響が出てしまう場合) </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 置換理由表示(要修正一覧表示用) </param>
        private void ReplaceCommand(string oldCmd, string newCmd, bool outputErr = false, ErrorInfo.LEVEL level = ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE type = ErrorInfo.TYPE.ERROR_PASSWORD, Conditional cond = null)
        {
            // oldCmd is matched only at the start of a line after optional spaces, but the
            // replacement below applies oldCmd anywhere in the line and replaces every occurrence,
            // keeping the leading spaces: '  service telnet-server' becomes '  telnet-server
            // enable'.
            Regex reg = new Regex(@"^[ ]*" + oldCmd);

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = reg.Match(myConfigList[i].command);

                if (match.Success)   // 検索パターンがマッチした場合
                {
                    if (cond != null)
                    {
                        // When the condition is false the line is left untouched and the walk goes
                        // on.
                        if (cond(match))
                        {
                            if (outputErr)          // 行と行の内容表を出力する必要がある場合(置き換えで処理に影響を与える可能性があるコマンドの場合)
                            {
                                SetErrInfo(myConfigList[i], level, type);
                            }

                            // newCmd is a Regex.Replace replacement string, so '$' sequences in it
                            // are read as substitutions.
                            string result = Regex.Replace(myConfigList[i].command, oldCmd, newCmd);
                            SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);
                            myConfigList[i].command = result;
                        }
                    }
                    else
                    {
                        if (outputErr)          // 行と行の内容表を出力する必要がある場合(置き換えで処理に影響を与える可能性があるコマンドの場合)
                        {
                            SetErrInfo(myConfigList[i], level, type);
                        }

                        string result = Regex.Replace(myConfigList[i].command, oldCmd, newCmd);
                        SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);
                        myConfigList[i].command = result;
                    }
                }
            }
        }

        /// <summary>
        /// 削除判定メソッド
        /// </summary>
        /// <param name="deleteCmd"> 何を探すか(正規表現で) </param>
        /// <param name="outputErr"> 要修正表示の有無(変換で影響が出てしまう場合) </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 削除理由表示(要修正一覧表示用) </param>
        private void DeleteCommand(string deleteCmd, bool outputErr = false, ErrorInfo.LEVEL level = ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE type = ErrorInfo.TYPE.ERROR_PASSWORD, Conditional cond = null)
        {
            // Deletes every line that starts, after spaces, with deleteCmd; a condition, when
            // given, filters which matches go.
            Regex reg = new Regex(@"^[ ]*" + deleteCmd);

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = reg.Match(myConfigList[i].command);

                if (match.Success)
                {
                    if (cond != null)
                    {
                        if (cond(match))
                        {
                            if (outputErr)          // 行と行の内容表を出力する必要がある場合(置き換えで処理に影響を与える可能性があるコマンドの場合)
                            {
                                SetErrInfo(myConfigList[i], level, type);
                            }

                            SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                            myConfigList.RemoveAt(i);
                            // Step back so the next entry, now at this index, is examined.
                            i--;
                        }
                    }
                    else
                    {
                        if (outputErr)          // 行と行の内容表を出力する必要がある場合(置き換えで処理に影響を与える可能性があるコマンドの場合)
                        {
                            SetErrInfo(myConfigList[i], level, type);
                        }

                        SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                        myConfigList.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// コマンド挿入メソッド
        /// </summary>
        /// <param name="addCmd"> 挿入するコマンド </param>
        /// <param name="belowCmd"> これの下に挿入(正規表現で) </param>
        /// <param name="up"> どれだけ上に上げてコマンドを挿入するか </param>
        /// <param name="outputErr"> 要修正表示の有無(置き換えで影響が出てしまう場合) </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 挿入理由表示(要修正一覧表示用) </param>
        private void AddCommand(string addCmd, string belowCmd, int up, bool outputErr = false, ErrorInfo.LEVEL level = ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE type = ErrorInfo.TYPE.ERROR_PASSWORD, Conditional cond = null)
        {
            // Works on the first line matching belowCmd only: the new line goes to index i - up +
            // 1, so up = 1 puts it directly above the match and up = 2 one line higher.
            Regex reg = new Regex(@"^[ ]*" + belowCmd);

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = reg.Match(myConfigList[i].command);

                if (match.Success)
                {
                    if(cond != null)
                    {
                        if(!cond(match))
                        {
                            // A false condition on that first match ends the call without
                            // inserting and without trying later matches.
                            return;
                        }
                    }

                    if (outputErr)          // 行と行の内容表を出力する必要がある場合(置き換えで処理に影響を与える可能性があるコマンドの場合)
                    {
                        SetErrInfo(myConfigList[i], level, type);
                    }

                    Config config = new Config();
                    config.line = 0;
                    config.command = addCmd;
                    SetDebugLog(DebugLog.TYPE.ADD, 0, null, addCmd);
                    // Example: with the match at index 5 and up = 2 the line is inserted at index
                    // 4, pushing the old entries 4 and 5 down one place.
                    myConfigList.Insert(i - up + 1, config);
                    return;
                }
            }
        }

        /// <summary>
        /// あるコマンドが存在するかチェックするための関数
        /// </summary>
        private bool CheckExistCommand(string cmd)
        {
            // Prefix match after optional spaces; cmd is a regular expression.
            Regex reg = new Regex(@"^[ ]*" + cmd);

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = reg.Match(myConfigList[i].command);
                if (match.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 置き換え・削除判定メソッド(パラメータ部分のみ対象)
        /// </summary>
        /// <param name="cmd"> 何を探すか(正規表現で) </param>
        /// <param name="newParam"> 何に置き換えるか(削除なら空文字) </param>
        /// <param name="outputErr"> 要修正表示の有無(変更できない時) </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 削除理由表示(要修正一覧表示用) </param>
        private void ReplaceParameter(string cmd, string newParam, bool outputErr = false, ErrorInfo.LEVEL level = ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE type = ErrorInfo.TYPE.ERROR_PASSWORD, Conditional cond = null)
        {
            // cmd must define FORWARD, PARAM and BACKWARD groups; the line is rebuilt as leading
            // spaces + FORWARD + newParam + BACKWARD, so any text matched outside these groups, or
            // left after BACKWARD, is dropped.
            Regex reg = new Regex(@"^(?<BLANK>[ ]*)" + cmd);

            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match = reg.Match(myConfigList[i].command);

                if (match.Success)   // 検索パターンがマッチした場合
                {
                    if(cond != null)
                    {
                        if(cond(match) == false)    // 条件が成り立っていない
                        {
                            // Lines failing the condition stay as they are.
                            continue;
                        }
                    }

                    string blank = match.Groups["BLANK"].Value;         // 行頭の空白
                    string forward = match.Groups["FORWARD"].Value;     // パラメータの前部
                    // An optional PARAM that did not take part yields '', so the rebuilt line can
                    // equal the original, and SetDebugLog then records nothing.
                    string oldParam = match.Groups["PARAM"].Value;      // 置換元パラメータ
                    string backward = match.Groups["BACKWARD"].Value;   // パラメータの後部

                    if (outputErr)          // 行と行の内容表を出力する必要がある場合(変更できない時)
                    {
                        // The suffix names the old and the new parameter, e.g. ' (600->400)'.
                        SetErrInfo(myConfigList[i], level, type, String.Format(" ({0}->{1})", oldParam, newParam));
                    }

                    string result = blank + forward + newParam + backward;

                    SetDebugLog(DebugLog.TYPE.CHANGE, myConfigList[i].line, myConfigList[i].command, result);
                    myConfigList[i].command = result;
                }
            }
        }

        /// <summary>
        /// 削除判定メソッド(パラメータ部分のみ対象)
        ///   ... 本関数は置換関数に「置換先パラメータ=空文字」として、置換関数を呼び出す
        /// </summary>
        /// <param name="cmd"> 何を探すか(正規表現で) </param>
        /// <param name="outputErr"> 要修正表示の有無(変更できない時) </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 削除理由表示(要修正一覧表示用) </param>
        private void DeleteParameter(string cmd, bool outputErr=false, ErrorInfo.LEVEL level = ErrorInfo.LEVEL.ERROR, ErrorInfo.TYPE type = ErrorInfo.TYPE.ERROR_PASSWORD, Conditional cond = null)
        {
            // Passing '' as newParam removes PARAM: 'access-list 2001 permit mac any any' loses '
            // mac' and becomes 'access-list 2001 permit any any'.
            ReplaceParameter(cmd, "", outputErr, level, type, cond);
        }

        /// <summary>
        /// 要修正表示作成メソッド
        /// </summary>
        /// <param name="config"> 要修正項目のコンフィグ </param>
        /// <param name="level"> 要修正表示の危険度区分 </param>
        /// <param name="type"> 削除理由表示(要修正一覧表示用) </param>
        /// <param name="paramInfo"> コメントに挿入するパラメータの情報</param>
        private void SetErrInfo(Config config, ErrorInfo.LEVEL level, ErrorInfo.TYPE type, string paramInfo = "")
        {
            // Copies line number and text from the Config at call time, so later edits to that
            // line do not change the warning.
            ErrorInfo errinfo = new ErrorInfo();

            errinfo.line = config.line;
            errinfo.command = config.command;
            errinfo.level = level;

            switch (type)
            {
                case ErrorInfo.TYPE.ERROR_PASSWORD:
                    errinfo.message = Resources.MessageErrorInfoPassword;
                    break;

                case ErrorInfo.TYPE.ERROR_ENABLE_PASSWORD:
                    errinfo.message = Resources.MessageErrorInfoEnablePassword;
                    break;

                case ErrorInfo.TYPE.ERROR_LED_MODE_DEFAULT:
                    errinfo.message = Resources.MessageErrorInfoLedModeDefault;
                    break;

                case ErrorInfo.TYPE.ERROR_NEED_NEW_PARAM:
                    errinfo.message = Resources.MessageErrorInfoNeedNewParameter;
                    break;

                case ErrorInfo.TYPE.ERROR_ACCESS_LIST_LIMIT:
                    errinfo.message = Resources.MessageErrorInfoAccessListLimit;
                    break;

                case ErrorInfo.TYPE.ERROR_ACCESS_LIST_UNDEFINED:
                    errinfo.message = Resources.MessageErrorInfoAccessListUndefined;
                    break;

                case ErrorInfo.TYPE.ERROR_MAC_ADDRESS_TABLE_STATIC:
                    errinfo.message = Resources.MessageErrorInfoMacAddressTableStatic;
                    break;

                case ErrorInfo.TYPE.INFO_ACCESS_LIST_CHANGE:
                    // Only the three INFO types that carry values append paramInfo; the other
                    // cases ignore it.
                    errinfo.message = Resources.MessageErrorInfoAccessListChange + paramInfo;
                    break;

                case ErrorInfo.TYPE.INFO_ACCESS_LIST_NAME:
                    errinfo.message = Resources.MessageErrorInfoAccessListName + paramInfo;
                    break;

                case ErrorInfo.TYPE.INFO_MAC_ADDRESS_TABLE_AGEING_TIME:
                    errinfo.message = Resources.MessageErrorInfoMacAddressTableAgeingTime + paramInfo;
                    break;

                case ErrorInfo.TYPE.INFO_DELETE_COMMAND:
                    errinfo.message = Resources.MessageErrorInfoDeleteCommand;
                    break;

                default:
                    // Every current TYPE member has its own case; this branch only matters for
                    // values outside the enum.
                    errinfo.message = "";
                    break;
            }
            errinfo.type = type;

            myErrInfo.Add(errinfo);
        }

        /// <summary>
        /// 変更差分リスト作成メソッド
        ///   CHANGE: 変更
        ///   DELETE: 削除
        ///   ADD: 追加
        /// </summary>
        /// <param name="type"> 差分種別 </param>
        /// <param name="line"> 差分行 </param>
        /// <param name="srcCmd"> 変更前コマンド </param>
        /// <param name="dstCmd"> 変更後コマンド </param>
        private void SetDebugLog(DebugLog.TYPE type, int line, string srcCmd, string dstCmd)
        {
            // 差分がなかった場合は差分ログに登録しない
            if(srcCmd == dstCmd)
            {
                // No entry when nothing changed, e.g. a DeleteParameter whose optional PARAM was
                // absent.
                return;
            }

            // すでに諸々処理した差分があった場合は追加処理せずに差し替えを行う
            bool tempChange = false;    // 2重で別の差分ログをつくらないための信号
            // Entries are matched by source line alone: a CHANGE or DELETE for a line that already
            // has an entry overwrites its type and dstCmd but keeps the first srcCmd, so after two
            // passes one entry shows 'igmp snooping mrouter interface ge2 -> ip igmp snooping
            // mrouter interface port1.2'.
            foreach(DebugLog holdDebug in myDebugLog)
            {
                // 挿入を行った場合は差換え行の特定ができないので元バージョンからの差分なら突っ込むには数が多すぎる
                // なので挿入動作は行番号による保存は行わない

                // 挿入以外
                if (type != DebugLog.TYPE.ADD)
                {
                    // 行が同じだったら
                    if (line == holdDebug.line)
                    {
                        tempChange = true;
                        holdDebug.type = type;
                        holdDebug.dstCmd = dstCmd;
                        break;
                    }
                }
            }

            // 一時保存旗が見たっていない場合のみ差分を新規登録(要するに見つからなかったら)
            if (!tempChange)
            {
                // Reached for every ADD and for the first change or deletion of a source line.
                DebugLog log = new DebugLog();
                log.type = type;
                log.line = line;
                log.srcCmd = srcCmd;
                log.dstCmd = dstCmd;

                myDebugLog.Add(log);
            }
        }

        /// <summary>
        /// 連続する感嘆符だけの行を1行にまとめる
        /// </summary>
        private void TrimExtraExclamationPoint()
        {
            // True while the previous entry was a bare '!'; it stays true after a removal, so a
            // run of any length shrinks to its first line.
            bool pointFlag = false;     // 感嘆符が1行先に出ていた場合
            // Exact match: only a '!' with nothing before or after it; indented '!' lines and '!'
            // comments are not collapsed.
            Regex reg = new Regex(@"^!$");

            for (int i = 0; i < myConfigList.Count; i++)
            {
                // 感嘆符が見つかった場合
                if(reg.Match(myConfigList[i].command).Success)
                {
                    if(pointFlag)   // 1行先があった場合は削除
                    {
                        // These removals are not written to the debug log.
                        myConfigList.RemoveAt(i);
                        i--;
                    }
                    pointFlag = true;   // 1行先を利用済みにしておく
                }
                else
                {
                    pointFlag = false;
                }
            }
        }


        /// <summary>
        /// L2MSConfigurationで空いてるのに残ったいらないもんを削除する
        /// </summary>
        private void DeleteEmptyL2msConfiguration()
        {
            // L2MSConfigurationの文を検索
            Regex l2msConfRegex = new Regex(@"^[ ]*l2ms configuration");         // l2ms configuration
            // Matches any line starting with '!', so a neighbouring '!' comment also counts as a
            // boundary.
            Regex endConfigRegex = new Regex(@"^[ ]*!");                         // 終わり
            // Starts at the second entry and stops before the last so both neighbours exist.
            for (int i = 1; i < (myConfigList.Count - 1); i++)
            {
                Match l2msMatch = l2msConfRegex.Match(myConfigList[i].command);  // l2ms configurationがみつかる
                Match aboveMatch = endConfigRegex.Match(myConfigList[i - 1].command);           // l2ms configurationの前の行
                Match belowMatch = endConfigRegex.Match(myConfigList[i + 1].command);           // l2ms configurationの後の行

                // Only an 'l2ms configuration' line with a '!' line directly above and below is
                // treated as empty.
                if (l2msMatch.Success && aboveMatch.Success && belowMatch.Success)
                {
                    SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                    myConfigList.RemoveAt(i);
                    // Only the first empty block is removed per call; the two '!' lines left
                    // adjacent are merged by TrimExtraExclamationPoint, which Convert runs next.
                    return;
                }
            }
        }

        /// <summary>
        /// タブが含まれているか確認
        /// </summary>
        private bool IsContainTab()
        {
            for (int i = 0; i < myConfigList.Count; i++)
            {
                // Checked before any pass, so a file containing a tab is never partly converted.
                if(Regex.IsMatch(myConfigList[i].command, @"\t"))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// コンフィグ冒頭部分を適切な形に修正
        /// </summary>
        private void EditConfigHeader()
        {
            // Every existing 'Last Modified' and 'Default Configuration' comment line is dropped
            // before a fresh header is written at the top.
            Regex last                   = new Regex(@"^[ ]*![ ]*Last Modified:");          // 最終修正日時
            Regex commentDefaultConfig   = new Regex(@"^[ ]*![ ]*Default Configuration");   // Default Configuration
            Regex emptyLine              = new Regex(@"^[ ]*!$");                           // 空行

            Config add = new Config();
            Config config = new Config();

            // 最終修正日時とDefault Configurationの文を検索
            for (int i = 0; i < myConfigList.Count; i++)
            {
                Match match_last = last.Match(myConfigList[i].command);
                Match match_commentDefaultConfig = commentDefaultConfig.Match(myConfigList[i].command);

                if (match_last.Success || match_commentDefaultConfig.Success)
                {
                    SetDebugLog(DebugLog.TYPE.DELETE, myConfigList[i].line, myConfigList[i].command, null);
                    // After the removal, index i - 1 still holds the line that was above the
                    // removed one.
                    myConfigList.RemoveAt(i);

                    // 空行削除
                    if (i > 0 && emptyLine.Match(myConfigList[i - 1].command).Success)
                    {
                        // A bare '!' directly above the removed comment goes too; this removal is
                        // not logged.
                        myConfigList.RemoveAt(i - 1);
                        i--;
                    }
                    // Together with the decrement above, the loop resumes at the entry that now
                    // follows the last kept line.
                    i--;
                }
            }

            // 感嘆符追加
            config.line = 0;
            config.command = "!";
            // The new first line is a bare '!'; it gets no debug log entry.
            myConfigList.Insert(0, config);

            // Last modified 追加
            string timeZone;        // 日本時間ならJST、それ以外はUTC
            string time;        // 時刻
            string date;        // 日時
            // Local time is used only when TimeZoneInfo.Local equals the zone found under the id
            // 'Tokyo Standard Time'; any other zone gets UTC.
            if (TimeZoneInfo.Local.Equals(TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time")))
            {
                timeZone = "JST";
                time = DateTime.Now.ToString(@"HH':'mm':'ss");           // 今の時間
                // The en-US culture fixes English day and month abbreviations whatever the system
                // culture is.
                date = DateTime.Now.ToString("ddd MMM dd yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));     // 今日の日付
            }
            else
            {
                timeZone = "UTC";
                time = DateTime.UtcNow.ToString(@"HH':'mm':'ss");        // 今の時間
                date = DateTime.UtcNow.ToString("ddd MMM dd yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));  // 今日の日付
            }
            add.line = 0;
            // The header reads '!  Last Modified: HH:mm:ss JST' or '... UTC', followed by the
            // formatted date.
            add.command = "!  Last Modified: " + time + " " + timeZone + " " + date;
            SetDebugLog(DebugLog.TYPE.ADD, 0, null, add.command);
            // Index 1 places it right under the '!' inserted above.
            myConfigList.Insert(1, add);
        }

        /// <summary>
        /// 変換先モデルに存在しないLEDモードだったらtrue
        /// </summary>
        /// <param name="match">コンフィグ行のマッチ結果</param>
        private bool IsIllegalLedMode(Match match)
        {
            // Returning true makes DeleteCommand delete the led-mode line with an ERROR warning.
            switch(match.Groups["LEDMODE"].Value)
            {
                case "link-act":
                    // 'link-act' and 'off' are kept for every destination model.
                    return false;

                case "poe":
                    // 'poe' is rejected for the five models listed and kept for all others.
                    if (myDstModel == Utility.Constants.DST_MODEL.SYLERIX2310 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3100 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3200 ||
                        myDstModel == Utility.Constants.DST_MODEL.SWR2310 ||
                        myDstModel == Utility.Constants.DST_MODEL.SWP2)
                    {
                        return true;
                    }
                    return false;

                case "vlan":
                    // 'vlan' and 'status' are rejected for four models; the fifth model of the poe
                    // list keeps them.
                    if (myDstModel == Utility.Constants.DST_MODEL.SYLERIX2310 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3100 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3200 ||
                        myDstModel == Utility.Constants.DST_MODEL.SWR2310)
                    {
                        return true;
                    }
                    return false;

                case "status":
                    if (myDstModel == Utility.Constants.DST_MODEL.SYLERIX2310 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3100 ||
                        myDstModel == Utility.Constants.DST_MODEL.SYLERIX3200 ||
                        myDstModel == Utility.Constants.DST_MODEL.SWR2310)
                    {
                        return true;
                    }
                    return false;

                case "off":
                    return false;
            }

            // Any other value, e.g. 'led-mode default xyz', counts as unsupported and the line is
            // deleted.
            return true;
        }

        /// <summary>
        /// e.g. mac address-table ageing-timeが400秒を超えていたらtrue
        /// </summary>
        /// <param name="match">コンフィグ行のマッチ結果</param>
        private bool IsExceedTime(Match match)
        {
            bool errInt = false;
            int agingTime = Utility.str2int(match.Groups["PARAM"].Value, ref errInt);
            // PARAM holds digits only, and the parsed value is compared with the 400 limit: 600
            // gives true and triggers the rewrite, 400 gives false.
            return agingTime > Constants.MAC_ADDRESS_TABLE_AGEING_TIME;
        }
        
        /// <summary>
        /// mac address-table staticに於いて、予約してあるMACアドレスならtrue
        /// </summary>
        /// <param name="match">コンフィグ行のマッチ結果</param>
        private bool IsIllegalMacAddr(Match match)
        {
            bool errInt = false;
            // The first token after 'static' has its dots removed and is parsed as hexadecimal;
            // '0100.5E00.0001' gives 0x01005E000001, inside the second reserved range, so that
            // line is deleted.
            long macaddr = Utility.hexstr2long(match.Groups["MACADDR"].Value.Replace(".", ""), ref errInt);
            if (errInt)     // 数値に直すのに失敗した場合は不正なアドレスとして扱う
            {
                // A token that cannot be parsed also counts as illegal, so its line is deleted
                // with the same ERROR warning.
                return true;
            }

            foreach (ReservedMacAddr reserved in myReservedMacAddr)
            {
                // Both bounds are inclusive.
                if (macaddr >= reserved.min && macaddr <= reserved.max)       // 予約値の中だったらtrue
                {
                    return true;
                }
            }
            // Lines kept here then have their ge port prefix rewritten by the second step of
            // ConvertMacAddressTableStatic.
            return false;
        }
    }
}
