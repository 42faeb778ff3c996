using System;
using System.IO;
using System.Xml.Serialization;
using Cinch;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    public static class XmlSerializer {

        /// <summary>
        /// The argument is opened as a file path, not parsed as XML text.
        /// </summary>
        public static T Deserialize<T>(string xmlString) {
            TextReader textReader = null;
            try {
                textReader = new StreamReader(xmlString);
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
                var result = (T)ser.Deserialize(textReader);
                return result;
            }
            catch (Exception ex) {
                // Errors are broadcast to the mediator and default(T) is returned, so callers get
                // null for reference types instead of an exception.
                Mediator.Instance.NotifyColleaguesAsync<string>("EXCEPTION_FOUND", ex.Message);
                return default(T);
            }
            finally {
                if (textReader != null) {
                    textReader.Close();
                    textReader.Dispose();
                }
            }

        }
        /// <summary>
        /// Returns false on any failure, which swallows the exception without reporting it.
        /// </summary>
        public static bool Serializa(object config, string filename) {
            try {
                // The writer overwrites an existing file at this path.
                using (TextWriter writer = new StreamWriter(filename)) {
                    var ser = new System.Xml.Serialization.XmlSerializer(config.GetType());
                    ser.Serialize(writer, config);
                    writer.Flush();
                    return true;
                }
            }
            catch {
                return false;
            }
        }


    }
}
