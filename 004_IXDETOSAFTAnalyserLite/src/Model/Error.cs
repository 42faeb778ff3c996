using System;

namespace IXDETO.SAFTAnalyserLite.Model
{
    /// <summary>
    /// An error message of the analyser: what was found, the row type and the key (Pk) of the row
    /// it belongs to.
    /// </summary>
    public class Error
    {
        public string Description { get; set; }
        public Type TypeofError { get; set; }
        public string UID { get; set; }
    }
}
