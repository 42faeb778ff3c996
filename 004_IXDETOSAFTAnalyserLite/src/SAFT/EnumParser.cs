using System;

namespace IXDETO.SAFTAnalyserLite.SAFT
{
    /// <summary>
    /// Carries an enumerated value from one model version to another by its member name.
    /// </summary>
    public static class EnumParser
    {
        /// <summary>
        /// The member of T named value (exact name); throws ArgumentException when T has none.
        /// </summary>
        public static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
