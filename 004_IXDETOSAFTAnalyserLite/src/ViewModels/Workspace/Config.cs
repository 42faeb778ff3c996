using System;
using System.Linq;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Workspace
{
    /// <summary>
    /// The user's settings, kept in an XML file by the workspace.
    /// </summary>
    public class Config
    {
        public Config()
        {
            FontSize = 12;
            OpenedTables = Enum.GetValues(typeof(SaftPart)).Cast<SaftPart>()
                .Select(p => new SaftTablesDescription { Name = p, Description = p.ToString() }).ToArray();
        }

        public string SAFTFileName { get; set; }
        public string PublicKeyFileName { get; set; }
        public string PrivateKeyFileName { get; set; }
        public bool RememberLastOpenFiles { get; set; }
        public DateTime MinDate { get; set; }
        public int FontSize { get; set; }
        /// <summary>
        /// Every part of the file; those marked IsOpened are shown at start.
        /// </summary>
        public SaftTablesDescription[] OpenedTables { get; set; }
    }

    public class SaftTablesDescription
    {
        public SaftPart Name { get; set; }
        public string Description { get; set; }
        public bool IsOpened { get; set; }
    }
}
