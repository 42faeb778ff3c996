using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    /// <summary>
    /// A row of the audit file that error messages can point at: Pk is the row's key, matched
    /// against a message's UID.
    /// </summary>
    public abstract class BaseData
    {
        [XmlIgnore]
        public abstract string Pk { get; }
    }
}
