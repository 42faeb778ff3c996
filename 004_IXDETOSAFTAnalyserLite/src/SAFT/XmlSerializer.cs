/*
 * Wraps .NET XML serialization for reading a typed object from a file and writing any object to
 * one. Errors never reach the caller. Reading posts the exception message to Cinch Mediator
 * listeners under "EXCEPTION_FOUND" and returns default(T). Writing returns false.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Cinch;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    public static class XmlSerializer {

        /// <summary>
        /// Reads the XML file at the given path into a T.
        /// </summary>
        public static T Deserialize<T>(string fileName) {
            TextReader textReader = null;
            try {
                textReader = new StreamReader(fileName);
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
                return (T)ser.Deserialize(textReader);
            }
            catch (Exception ex) {
                // The notice is posted asynchronously, so callers must treat the default result
                // itself as the sign of failure.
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
        public static bool Serializa(object config, string filename) {
            try {
                using (TextWriter writer = new StreamWriter(filename)) {
                    // The serializer is built from the runtime type of config, not from a declared
                    // type.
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
