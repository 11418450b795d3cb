using System;
using System.Globalization;

namespace WelvaRix {
    static class Utility {
        public static class Constants {
            public enum SRC_MODEL {
                SWP1,
            }

            public enum DST_MODEL {
                SYLERIX2310,
                SYLERIX3100,
                SYLERIX3200,
                SWR2310,
                SWP2,
            }
        }

        // 4 bytes from pos, most significant first; 0 where they run past the data
        public static int byte2long(byte[] data, int pos) {
            if (data.Length < (pos + 4)) {
                return 0;
            }
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }

        // 2 bytes from pos, most significant first; 0 where they run past the data
        public static int byte2short(byte[] data, int pos) {
            if (data.Length < (pos + 2)) {
                return 0;
            }
            return (data[pos] << 8) | data[pos + 1];
        }

        // decimal; err is set on anything else and never cleared, so that callers can check once
        public static int str2int(String str, ref bool err) {
            int value;
            if (int.TryParse(str, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value) == false) {
                err = true;
            }
            return value;
        }

        // hexadecimal, e.g. a MAC address with its dots taken out
        public static long hexstr2long(String str, ref bool err) {
            long value;
            if (long.TryParse(str, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value) == false) {
                err = true;
            }
            return value;
        }
    }
}
