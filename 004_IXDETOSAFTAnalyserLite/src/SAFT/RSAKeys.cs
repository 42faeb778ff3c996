using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    /// <summary>
    /// Converts a PEM key (public key or RSA private key) to the .NET RSA key XML.
    /// </summary>
    public class RSAKeys {
        public string PublicKey { get; private set; }

        public string PrivateKey { get; private set; }

        /// <summary>
        /// Fills PrivateKey for a private key and PublicKey for a public key; text that is not a
        /// PEM key throws.
        /// </summary>
        public void DecodePEMKey(string pemKey) {
            using (var reader = new StringReader(pemKey)) {
                var key = new PemReader(reader).ReadObject();
                var pair = key as AsymmetricCipherKeyPair;
                var privateKey = (pair != null ? pair.Private : key) as RsaPrivateCrtKeyParameters;
                if (privateKey != null)
                    PrivateKey = ToXml(DotNetUtilities.ToRSAParameters(privateKey), true);
                else
                    PublicKey = ToXml(DotNetUtilities.ToRSAParameters((RsaKeyParameters)key), false);
            }
        }

        /// <summary>
        /// The key as RSA key XML, read from a PEM file through DecodePEMKey or taken as it is
        /// when the file already holds the XML.
        /// </summary>
        internal static string ReadKeyFile(string fileName) {
            var text = File.ReadAllText(fileName);
            if (!text.Contains("-----BEGIN"))
                return text;
            var keys = new RSAKeys();
            keys.DecodePEMKey(text);
            return keys.PrivateKey ?? keys.PublicKey;
        }

        static string ToXml(RSAParameters parameters, bool includePrivateParameters) {
            using (var rsa = new RSACryptoServiceProvider()) {
                rsa.ImportParameters(parameters);
                return rsa.ToXmlString(includePrivateParameters);
            }
        }
    }
}
