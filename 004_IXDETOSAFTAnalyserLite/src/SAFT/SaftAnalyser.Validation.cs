using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using IXDETO.SAFTAnalyserLite.Model;

namespace IXDETO.SAFTAnalyserLite.SAFT {
    /// <summary>
    /// Schema, hash and tax registration number checks of the open file; every finding becomes an
    /// error message in MensagensErro.
    /// </summary>
    public partial class SaftAnalyser {
        #region Schema

        /// <summary>
        /// Validates against the schema of the version named by the file's root namespace.
        /// </summary>
        public void ValidateSchema() {
            ValidateSchema(null);
        }

        /// <summary>
        /// Validates the open file against Schemas\SAFTPT{schemaVersion}.xsd beside the program; a
        /// file of another version is reported once.
        /// </summary>
        public void ValidateSchema(string schemaVersion) {
            try {
                string fileNamespace;
                using (var reader = XmlReader.Create(SaftFileName)) {
                    reader.MoveToContent();
                    fileNamespace = reader.NamespaceURI;
                }
                if (schemaVersion == null)
                    schemaVersion = fileNamespace.Substring(fileNamespace.IndexOf("PT_") + 3);
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
                var schema = settings.Schemas.Add(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schemas", "SAFTPT" + schemaVersion + ".xsd"));
                if (fileNamespace != schema.TargetNamespace) {
                    AddError(string.Format("O ficheiro ({0}) não é da versão {1}.", fileNamespace, schemaVersion), typeof(AuditFile), null);
                    return;
                }
                settings.ValidationEventHandler += (s, e) => AddError(string.Format("Linha {0}, coluna {1}: {2}",
                    e.Exception.LineNumber, e.Exception.LinePosition, e.Message), typeof(AuditFile), null);
                using (var reader = XmlReader.Create(SaftFileName, settings)) {
                    while (reader.Read()) { }
                }
            }
            catch (Exception ex) {
                AddError(ex.Message, typeof(AuditFile), null);
            }
        }

        #endregion

        #region Hash

        public void ValidateHash() {
            ValidateHash(SaftFile.SourceDocuments.SalesInvoices.Invoice, i => i.InvoiceNo, InvoiceText, i => i.Hash);
        }

        public void ValidateHashWD() {
            ValidateHash(SaftFile.SourceDocuments.WorkingDocuments.WorkDocument, d => d.DocumentNumber, WorkDocumentText, d => d.Hash);
        }

        public void ValidateHashMG() {
            ValidateHash(SaftFile.SourceDocuments.MovementOfGoods.StockMovement, m => m.DocumentNumber, StockMovementText, m => m.Hash);
        }

        public void GenerateInvoiceHash() {
            GenerateHash(SaftFile.SourceDocuments.SalesInvoices.Invoice, i => i.InvoiceNo, InvoiceText, i => i.HashTest, (i, h) => i.HashTest = h);
        }

        public void GenerateHashWD() {
            GenerateHash(SaftFile.SourceDocuments.WorkingDocuments.WorkDocument, d => d.DocumentNumber, WorkDocumentText, d => d.HashTest, (d, h) => d.HashTest = h);
        }

        public void GenerateHashMG() {
            GenerateHash(SaftFile.SourceDocuments.MovementOfGoods.StockMovement, m => m.DocumentNumber, StockMovementText, m => m.HashTest, (m, h) => m.HashTest = h);
        }

        /// <summary>
        /// The hash of typed values, signed with the private key file as GenerateInvoiceHash signs
        /// each invoice; null when the key cannot be read.
        /// </summary>
        internal string CreateHash(DateTime date, DateTime systemEntryDate, string documentNo, decimal grossTotal, string previousHash) {
            using (var rsa = ReadKey(PrivateKeyFileName, true)) {
                return rsa == null ? null : Sign(rsa, HashText(date, systemEntryDate, documentNo, grossTotal, previousHash));
            }
        }

        void ValidateHash<T>(T[] documents, Func<T, string> number, Func<T, string, string> text, Func<T, string> hash) where T : BaseData {
            using (var rsa = ReadKey(PublicKeyFileName, false)) {
                if (rsa == null)
                    return;
                foreach (var d in InSeries(documents, number)) {
                    if (!Verify(rsa, text(d.Item1, d.Item2 == null ? "" : hash(d.Item2)), hash(d.Item1)))
                        AddError(string.Format("A hash do documento {0} não é válida.", number(d.Item1)), typeof(T), d.Item1.Pk);
                }
            }
        }

        /// <summary>
        /// Each document's hash chains on the hash just generated for the one before it in its series.
        /// </summary>
        void GenerateHash<T>(T[] documents, Func<T, string> number, Func<T, string, string> text, Func<T, string> generated, Action<T, string> setHash) {
            using (var rsa = ReadKey(PrivateKeyFileName, true)) {
                if (rsa == null)
                    return;
                foreach (var d in InSeries(documents, number))
                    setHash(d.Item1, Sign(rsa, text(d.Item1, d.Item2 == null ? "" : generated(d.Item2))));
            }
        }

        /// <summary>
        /// Each document with the one before it in its series (null for the first); the series is the
        /// document number without its sequential number ("FT A/12" is number 12 of "FT A").
        /// </summary>
        static IEnumerable<Tuple<T, T>> InSeries<T>(IEnumerable<T> documents, Func<T, string> number) {
            foreach (var series in (documents ?? Enumerable.Empty<T>()).GroupBy(d => number(d).Substring(0, number(d).LastIndexOf('/')))) {
                T previous = default(T);
                foreach (var document in series.OrderBy(d => long.Parse(number(d).Substring(number(d).LastIndexOf('/') + 1)))) {
                    yield return Tuple.Create(document, previous);
                    previous = document;
                }
            }
        }

        static string InvoiceText(SourceDocumentsSalesInvoicesInvoice i, string previousHash) {
            return HashText(i.InvoiceDate, i.SystemEntryDate, i.InvoiceNo, i.DocumentTotals.GrossTotal, previousHash);
        }

        static string WorkDocumentText(SourceDocumentsWorkingDocumentsWorkDocument d, string previousHash) {
            return HashText(d.WorkDate, d.SystemEntryDate, d.DocumentNumber, d.DocumentTotals.GrossTotal, previousHash);
        }

        static string StockMovementText(SourceDocumentsMovementOfGoodsStockMovement m, string previousHash) {
            return HashText(m.MovementDate, m.SystemEntryDate, m.DocumentNumber, m.DocumentTotals.GrossTotal, previousHash);
        }

        /// <summary>
        /// The signed text: "2024-01-31;2024-01-31T10:20:30;FT A/1;123.40;" for a series' first document.
        /// </summary>
        static string HashText(DateTime date, DateTime systemEntryDate, string documentNo, decimal grossTotal, string previousHash) {
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd};{1:yyyy-MM-ddTHH:mm:ss};{2};{3:0.00};{4}",
                date, systemEntryDate, documentNo, grossTotal, previousHash);
        }

        static string Sign(RSACryptoServiceProvider rsa, string text) {
            return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(text), "SHA1"));
        }

        static bool Verify(RSACryptoServiceProvider rsa, string text, string hash) {
            try {
                return rsa.VerifyData(Encoding.UTF8.GetBytes(text), "SHA1", Convert.FromBase64String(hash));
            }
            catch (ArgumentNullException) {
                return false;
            }
            catch (FormatException) {
                return false;
            }
        }

        /// <summary>
        /// The key file (PEM or RSA key XML) as a key; null, with an error message, when it is missing
        /// or unreadable, or holds no private key where one is needed.
        /// </summary>
        RSACryptoServiceProvider ReadKey(string fileName, bool privateKey) {
            var rsa = new RSACryptoServiceProvider();
            try {
                rsa.FromXmlString(RSAKeys.ReadKeyFile(fileName));
                if (privateKey && rsa.PublicOnly)
                    throw new CryptographicException("O ficheiro não tem uma chave privada.");
                return rsa;
            }
            catch (Exception ex) {
                rsa.Dispose();
                AddError(string.Format("Chave {0} inválida ({1}): {2}", privateKey ? "privada" : "pública", fileName, ex.Message), typeof(AuditFile), null);
                return null;
            }
        }

        #endregion

        #region Tax registration numbers

        /// <summary>
        /// Records each invalid tax registration number of the header, and of the customers and suppliers
        /// whose billing address is in Portugal, as an error of that row.
        /// </summary>
        internal void CheckTaxRegistrationNumbers() {
            if (SaftFile == null)
                return;
            if (SaftFile.Header != null && !Validations.Validations.CheckTaxRegistrationNumber(SaftFile.Header.TaxRegistrationNumber))
                AddError(string.Format("NIF da empresa inválido: {0}", SaftFile.Header.TaxRegistrationNumber), typeof(Header), SaftFile.Header.TaxRegistrationNumber);
            if (SaftFile.MasterFiles == null)
                return;
            foreach (var c in SaftFile.MasterFiles.Customer ?? new Customer[0]) {
                if (c.BillingAddress != null && c.BillingAddress.Country == "PT" && !Validations.Validations.CheckTaxRegistrationNumber(c.CustomerTaxID))
                    AddError(string.Format("NIF do cliente {0} inválido: {1}", c.CustomerID, c.CustomerTaxID), typeof(Customer), c.Pk);
            }
            foreach (var s in SaftFile.MasterFiles.Supplier ?? new Supplier[0]) {
                if (s.BillingAddress != null && s.BillingAddress.Country == "PT" && !Validations.Validations.CheckTaxRegistrationNumber(s.SupplierTaxID))
                    AddError(string.Format("NIF do fornecedor {0} inválido: {1}", s.SupplierID, s.SupplierTaxID), typeof(Supplier), s.Pk);
            }
        }

        #endregion

        void AddError(string description, Type type, string uid) {
            MensagensErro.Add(new Error { Description = description, TypeofError = type, UID = uid });
        }
    }
}
