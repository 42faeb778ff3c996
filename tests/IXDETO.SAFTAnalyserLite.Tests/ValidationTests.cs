/*
 * Each test loads a sample SAF-T file into the SaftAnalyser singleton through the Workspace, then
 * runs schema checks, hash generation or validation, or the tax-number check, and reads the
 * messages collected in MensagensErro. Key files are opened through the workspace before hashes
 * are generated or checked, and the PEM and hash tools are driven as their panes would drive them.
 * Broken inputs are temp copies made by Edited and deleted in finally blocks. Settings changed on
 * the shared Config are restored, and the config file is removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using IXDETO.SAFTAnalyserLite.ViewModels.Tools;
using IXDETO.SAFTAnalyserLite.ViewModels.Workspace;
using Xunit;

namespace IXDETO.SAFTAnalyserLite.Tests
{
    /// <summary>
    /// Schema and hash validation, hash generation, PEM keys, tax numbers and settings, as
    /// the SAF-T pane, the tools and the settings pane call them.
    /// </summary>
    public class ValidationTests
    {
        static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        /// <summary>
        /// Fails at once if the file could not be parsed, so later asserts never read a null
        /// SaftFile.
        /// </summary>
        static SaftAnalyser Open(string fileName)
        {
            Workspace.Instance.OpenSaftFile(fileName);
            Assert.NotNull(SaftAnalyser.Instance.SaftFile);
            return SaftAnalyser.Instance;
        }

        /// <summary>
        /// A copy of a sample with its first match of pattern replaced.
        /// </summary>
        static string Edited(string sample, string pattern, string replacement)
        {
            var fileName = Path.GetTempFileName();
            // The count of 1 replaces only the first match; the caller owns and deletes the temp
            // copy.
            File.WriteAllText(fileName, new Regex(pattern).Replace(File.ReadAllText(Data(sample)), replacement, 1));
            return fileName;
        }

        [Theory]
        [InlineData("saft_1.01.xml", "1.01_01")]
        [InlineData("saft_1.02.xml", "1.02_01")]
        [InlineData("saft_1.03.xml", "1.03_01")]
        public void SchemaOfEachVersionPassesTheSampleAndReportsABrokenCopy(string sample, string version)
        {
            var analyser = Open(Data(sample));
            analyser.ValidateSchema();
            // Both the version read from the file and the version named explicitly must pass.
            analyser.ValidateSchema(version);
            Assert.Empty(analyser.MensagensErro);

            // Validating against another version yields exactly one message.
            analyser.ValidateSchema(version == "1.03_01" ? "1.02_01" : "1.03_01");
            Assert.Single(analyser.MensagensErro);

            var broken = Edited(sample, "<InvoiceDate>[^<]*</InvoiceDate>", "");
            try
            {
                analyser.MensagensErro.Clear();
                // Only the path is swapped, with no reload, so ValidateSchema reads the broken
                // copy from disk.
                analyser.SaftFileName = broken;
                analyser.ValidateSchema();
                var error = Assert.Single(analyser.MensagensErro);
                // The single message names InvoiceType, the element that now sits in InvoiceDate's
                // place.
                Assert.Contains("InvoiceType", error.Description);
            }
            finally
            {
                File.Delete(broken);
            }
        }

        [Fact]
        public void GeneratedHashesChainInTheirSeriesAndValidateAndATamperedDocumentIsReported()
        {
            var analyser = Open(Data("saft_1.03.xml"));
            Workspace.Instance.OpenPrivateKeyFile(Data("private_key.pem"));
            Workspace.Instance.OpenPublicKeyFile(Data("public_key.pem"));
            var documents = analyser.SaftFile.SourceDocuments;
            var invoices = documents.SalesInvoices.Invoice;

            // Generation writes into HashTest on invoices, working documents and movements; it
            // leaves Hash untouched.
            analyser.GenerateInvoiceHash();
            analyser.GenerateHashWD();
            analyser.GenerateHashMG();
            Assert.Empty(analyser.MensagensErro);
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(RSAKeys.ReadKeyFile(Data("public_key.pem")));
                // The second invoice's signature covers
                // InvoiceDate;SystemEntryDate;InvoiceNo;GrossTotal with two decimals;previous
                // hash, signed with SHA1, so it chains on the first invoice's hash.
                Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("2014-01-20;2014-01-20T15:30:00;FT A/2;123.00;" + invoices[0].HashTest),
                    "SHA1", Convert.FromBase64String(invoices[1].HashTest)));
            }

            // The generated values are copied into Hash so validation compares the file against
            // them.
            foreach (var invoice in invoices) invoice.Hash = invoice.HashTest;
            documents.WorkingDocuments.WorkDocument[0].Hash = documents.WorkingDocuments.WorkDocument[0].HashTest;
            documents.MovementOfGoods.StockMovement[0].Hash = documents.MovementOfGoods.StockMovement[0].HashTest;
            analyser.ValidateHash();
            analyser.ValidateHashWD();
            analyser.ValidateHashMG();
            Assert.Empty(analyser.MensagensErro);

            // Only FT A/1 is reported: the next invoice's signed string uses the stored Hash of FT
            // A/1, which has not changed.
            invoices[0].DocumentTotals.GrossTotal += 1;
            analyser.ValidateHash();
            var error = Assert.Single(analyser.MensagensErro);
            Assert.Equal(typeof(SourceDocumentsSalesInvoicesInvoice), error.TypeofError);
            Assert.Equal("FT A/1", error.UID);
        }

        [Fact]
        public void MissingOrPublicOnlyKeyIsReported()
        {
            var analyser = Open(Data("saft_1.03.xml"));
            // The public key is given as the private key, and the public key file does not exist.
            Workspace.Instance.OpenPrivateKeyFile(Data("public_key.pem"));
            Workspace.Instance.OpenPublicKeyFile(Data("missing.pem"));

            analyser.GenerateInvoiceHash();
            analyser.ValidateHash();

            // One file-level message from generation and one from validation, and no hash is
            // written.
            Assert.Equal(2, analyser.MensagensErro.Count);
            Assert.All(analyser.MensagensErro, e => Assert.Equal(typeof(AuditFile), e.TypeofError));
            Assert.Null(analyser.SaftFile.SourceDocuments.SalesInvoices.Invoice[0].HashTest);
        }

        [Fact]
        public void PemToolDecodesThePublicAndThePrivateKeyOfOnePair()
        {
            var publicKey = new RSAKeys();
            publicKey.DecodePEMKey(File.ReadAllText(Data("public_key.pem")));
            var privateKey = new RSAKeys();
            privateKey.DecodePEMKey(File.ReadAllText(Data("private_key.pem")));

            Assert.Null(publicKey.PrivateKey);
            // <D> is the private exponent in RSA key XML, so its absence marks a public-only key.
            Assert.DoesNotContain("<D>", publicKey.PublicKey);
            Assert.Contains("<D>", privateKey.PrivateKey);
            Func<string, string> modulus = xml => Regex.Match(xml, "<Modulus>.*</Modulus>").Value;
            // Equal moduli show that the two files are halves of one key pair.
            Assert.Equal(modulus(publicKey.PublicKey), modulus(privateKey.PrivateKey));

            // The tool's constructor reaches ServiceResolver (WPF): made without it, with no dialog.
            var listener = new OpenFileTests.Listener();
            // With the constructor skipped, no dialog is set up; the private method is then called
            // directly on a file that is not PEM.
            var tool = (ConvertPemKeyViewModel)FormatterServices.GetUninitializedObject(typeof(ConvertPemKeyViewModel));
            tool.PemFileName = Data("saft_1.03.xml");
            typeof(ConvertPemKeyViewModel).GetMethod("OpenPemFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tool, new object[] { null });
            // Waits up to ten seconds for the listener to be signalled that an exception was
            // reported.
            Assert.True(listener.ExceptionFound.Wait(TimeSpan.FromSeconds(10)));
            GC.KeepAlive(listener);
        }

        /// <summary>
        /// The tool signs as GenerateInvoiceHash does, here with the key as RSA key XML (.txt).
        /// </summary>
        [Fact]
        public void HashFromTypedValuesEqualsTheGeneratedOne()
        {
            var analyser = Open(Data("saft_1.03.xml"));
            Workspace.Instance.OpenPrivateKeyFile(Data("private_key.pem"));
            analyser.GenerateInvoiceHash();
            var keyXml = Path.GetTempFileName();
            // The private key is saved as RSA key XML text, so the workspace must accept that form
            // as well as PEM.
            File.WriteAllText(keyXml, RSAKeys.ReadKeyFile(Data("private_key.pem")));
            try
            {
                Workspace.Instance.OpenPrivateKeyFile(keyXml);
                var tool = new CreateHashFromUserInputViewModel
                {
                    InvoiceDate = new DateTime(2014, 1, 20),
                    SystemEntryDate = new DateTime(2014, 1, 20, 15, 30, 0),
                    InvoiceNo = "FT A/2",
                    GrossTotal = 123m,
                    PreviousHash = analyser.SaftFile.SourceDocuments.SalesInvoices.Invoice[0].HashTest
                };
                Assert.True(tool.DoCreateHashCommand.CanExecute(null));
                // RSA signatures with PKCS#1 v1.5 padding are deterministic, so the same typed
                // values must reproduce the generated hash exactly.
                tool.DoCreateHashCommand.Execute(null);

                Assert.Equal(analyser.SaftFile.SourceDocuments.SalesInvoices.Invoice[1].HashTest, tool.Hash);
            }
            finally
            {
                File.Delete(keyXml);
            }
        }

        /// <summary>
        /// The sample's customer C2 is from Spain (ESB12345678): only Portuguese numbers are checked.
        /// </summary>
        [Fact]
        public void OpeningAFileReportsABadTaxNumberOnItsRowInTheErrorMessagesTool()
        {
            // Changing the last digit breaks the check digit; the tool exists before the load so
            // it receives the message.
            var fileName = Edited("saft_1.03.xml", "<CustomerTaxID>123456789", "<CustomerTaxID>123456780");
            var tool = new ErrorMessagesViewModel();
            try
            {
                var error = Assert.Single(Open(fileName).MensagensErro);
                Assert.Equal(typeof(Customer), error.TypeofError);
                Assert.Equal("C1", error.UID);
                Assert.Same(error, Assert.Single(tool.Mensagens));
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        [Theory]
        [InlineData("500000000", true)]
        [InlineData("123456780", false)]
        [InlineData("12345678X", false)]
        [InlineData(null, false)]
        public void TaxNumberCheckDigit(string number, bool valid)
        {
            // The mod-11 check with weights 9 down to 2: for 500000000, 5×9=45 and 45 mod 11=1,
            // giving 0, so it is valid; for 123456780 the sum is 156, remainder 2, giving 9, not
            // 0.
            Assert.Equal(valid, SAFT.Validations.Validations.CheckTaxRegistrationNumber(number));
        }

        [Fact]
        public void SettingsAndRememberedFilesAreSavedAndReadBack()
        {
            // The shared Config is changed in place, and the finally block restores it.
            var config = Workspace.Instance.Config;
            try
            {
                // With remembering on, the open SAF-T and key file names are written with the
                // settings.
                config.RememberLastOpenFiles = true;
                config.FontSize = 14;
                Open(Data("saft_1.03.xml"));
                Workspace.Instance.OpenPublicKeyFile(Data("public_key.pem"));
                Workspace.Instance.SaveConfig();

                var saved = XmlSerializer.Deserialize<Config>(Workspace.ConfigFileName);
                Assert.True(saved.RememberLastOpenFiles);
                Assert.Equal(14, saved.FontSize);
                Assert.Equal(Data("saft_1.03.xml"), saved.SAFTFileName);
                Assert.Equal(Data("public_key.pem"), saved.PublicKeyFileName);
            }
            finally
            {
                // Put back, and the file is deleted, so later tests do not start from these
                // settings.
                config.RememberLastOpenFiles = false;
                config.FontSize = 12;
                config.SAFTFileName = config.PublicKeyFileName = null;
                File.Delete(Workspace.ConfigFileName);
            }
        }
    }
}
