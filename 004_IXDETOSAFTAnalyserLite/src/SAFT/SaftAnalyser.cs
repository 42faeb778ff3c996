using System;
using System.Collections.ObjectModel;
using System.Xml;
using IXDETO.SAFTAnalyserLite.Model;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    /// <summary>
    /// Process-wide holder of the open audit file (always as the current model), its error messages
    /// and the key files; reach it through Instance.
    /// </summary>
    public partial class SaftAnalyser {
        private static volatile SaftAnalyser instance;
        private static object syncRoot = new object();

        private SaftAnalyser() {
            MensagensErro = new ObservableCollection<Error>();
        }

        public static SaftAnalyser Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        if (instance == null) instance = new SaftAnalyser();
                    }
                }

                return instance;
            }
        }

        public AuditFile SaftFile { get; set; }

        /// <summary>
        /// Kept as one collection, cleared on each load, so the views bound to it stay bound.
        /// </summary>
        public ObservableCollection<Error> MensagensErro { get; private set; }

        public string SaftFileName { get; set; }

        public string PublicKeyFileName { get; set; }

        public string PrivateKeyFileName { get; set; }

        /// <summary>
        /// Reads the file in the model of the version its root namespace names and converts it to
        /// the current one. A file that does not read leaves SaftFile null (the serializer reports
        /// why through EXCEPTION_FOUND).
        /// </summary>
        internal void LoadSaftFile(string fileName) {
            MensagensErro.Clear();
            SaftFileName = fileName;
            string version = GetNamespace(fileName);
            if (version.EndsWith("PT_1.01_01"))
                SaftFile = ConvertV1ToV3.Convert(XmlSerializer.Deserialize<Model.V1.AuditFile>(fileName));
            else if (version.EndsWith("PT_1.02_01"))
                SaftFile = ConvertV2ToV3.Convert(XmlSerializer.Deserialize<Model.V2.AuditFile>(fileName));
            else
                SaftFile = XmlSerializer.Deserialize<AuditFile>(fileName);
            CheckTaxRegistrationNumbers();
        }

        /// <summary>
        /// The root element's namespace, or an empty string when the file is not XML.
        /// </summary>
        private static string GetNamespace(string fileName) {
            try {
                using (var reader = XmlReader.Create(fileName)) {
                    reader.MoveToContent();
                    return reader.NamespaceURI;
                }
            }
            catch (Exception) {
                return string.Empty;
            }
        }
    }
}
