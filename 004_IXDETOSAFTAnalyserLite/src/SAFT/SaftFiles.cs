/*
 * Holds one process-wide set of paths for the SAF-T file, its schema and a public key, created on
 * first read of Instance.
 */
namespace IXDETO.SAFTAnalyserLite.SAFT {
    public class SaftFiles {
        private static volatile SaftFiles instance;
        private static object syncRoot = new object();

        private SaftFiles() { }

        public static SaftFiles Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        // The second null check stops two threads that both passed the outer check
                        // from each creating an instance.
                        if (instance == null) instance = new SaftFiles();
                    }
                }

                return instance;
            }
        }

        #region file names


        public string SaftFileName { get; set; }

        public string SchemaFileName { get; set; }

        public string PublicKeyFileName { get; set; }



        #endregion


    }
}
