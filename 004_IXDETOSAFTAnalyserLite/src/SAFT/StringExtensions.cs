using System;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    public static class StringExtensions {
        /// <summary>
        /// Ordinal comparison ignoring case; two nulls are equal.
        /// </summary>
        public static bool AreEqualIgnoreCase(this string value, string other) {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
