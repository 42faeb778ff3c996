/*
 * Maps a SAF-T PT 1.02_01 XML file onto classes that XmlSerializer can read and write. AuditFile
 * is the root; it holds the header, the master files, the general ledger entries and the
 * SourceDocuments block described in the companion file of this namespace. Every class is bound to
 * the one namespace in SaftNamespace. Repeated elements become flat arrays. Two-way elements use a
 * value plus a choice field, and elements that may be absent are paired with a Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model.V2
{
    /// <summary>
    /// SAF-T PT 1.02_01 file, with the members that ConvertV2ToV3 reads. Elements in the order of the schema.
    /// </summary>
    [XmlType(Namespace = SaftNamespace)]
    [XmlRoot(Namespace = SaftNamespace, IsNullable = false)]
    public class AuditFile
    {
        /// <summary>
        /// Every XmlType and XmlRoot in both model files names this constant, and XmlSerializer
        /// matches elements only in this namespace. A file whose root element uses another SAF-T
        /// version namespace is therefore rejected when it is deserialized.
        /// </summary>
        internal const string SaftNamespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";

        /// <summary>
        /// XmlSerializer leaves a class-typed member null when its element is absent, so code
        /// walking this model has to check each level before descending.
        /// </summary>
        public Header Header { get; set; }
        public AuditFileMasterFiles MasterFiles { get; set; }
        public GeneralLedgerEntries GeneralLedgerEntries { get; set; }
        public SourceDocuments SourceDocuments { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Header
    {
        public string AuditFileVersion { get; set; }
        public string CompanyID { get; set; }
        /// <summary>
        /// XmlSerializer accepts the integer and nonNegativeInteger DataTypes only on string
        /// members, so these numbers are read and written as text and never converted to a numeric
        /// type.
        /// </summary>
        [XmlElement(DataType = "integer")] public string TaxRegistrationNumber { get; set; }
        public TaxAccountingBasis TaxAccountingBasis { get; set; }
        public string CompanyName { get; set; }
        public string BusinessName { get; set; }
        public AddressStructurePT CompanyAddress { get; set; }
        [XmlElement(DataType = "integer")] public string FiscalYear { get; set; }
        /// <summary>
        /// The date DataType reads and writes only the calendar day, with no time part. Members
        /// without it, such as GLPostingDate or SystemEntryDate, use the full xs:dateTime form with
        /// time of day.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime StartDate { get; set; }
        [XmlElement(DataType = "date")] public DateTime EndDate { get; set; }
        public string CurrencyCode { get; set; }
        [XmlElement(DataType = "date")] public DateTime DateCreated { get; set; }
        public string TaxEntity { get; set; }
        public string ProductCompanyTaxID { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")] public string SoftwareCertificateNumber { get; set; }
        public string ProductID { get; set; }
        public string ProductVersion { get; set; }
        public string HeaderComment { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AddressStructurePT
    {
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Region { get; set; }
        /// <summary>
        /// This enum has the single member PT, so a company address whose Country text is anything
        /// else makes deserialization throw. Customer and supplier addresses keep Country as a
        /// plain string and accept any text.
        /// </summary>
        public AddressStructurePTCountry Country { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum AddressStructurePTCountry
    {
        PT,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AddressStructure
    {
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SupplierAddressStructure
    {
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AuditFileMasterFiles
    {
        /// <summary>
        /// XmlElement on an array makes each item a repeated sibling element with no wrapper. For
        /// example, three Customer elements directly under MasterFiles fill a Customer array of
        /// length three.
        /// </summary>
        [XmlElement("GeneralLedger")] public GeneralLedger[] GeneralLedger { get; set; }
        [XmlElement("Customer")] public Customer[] Customer { get; set; }
        [XmlElement("Supplier")] public Supplier[] Supplier { get; set; }
        [XmlElement("Product")] public Product[] Product { get; set; }
        /// <summary>
        /// XmlArrayItem works differently: it reads a TaxTable wrapper element whose TaxTableEntry
        /// children fill the array. IsNullable = false keeps an entry from being written as
        /// xsi:nil.
        /// </summary>
        [XmlArrayItem("TaxTableEntry", IsNullable = false)] public TaxTableEntry[] TaxTable { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedger
    {
        public string AccountID { get; set; }
        public string AccountDescription { get; set; }
        /// <summary>
        /// Decimals here are not nullable, so a missing balance reads as 0 and cannot be told apart
        /// from an explicit zero.
        /// </summary>
        public decimal OpeningDebitBalance { get; set; }
        public decimal OpeningCreditBalance { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Customer
    {
        public string CustomerID { get; set; }
        public string AccountID { get; set; }
        public string CustomerTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public AddressStructure BillingAddress { get; set; }
        [XmlElement("ShipToAddress")] public AddressStructure[] ShipToAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Supplier
    {
        public string SupplierID { get; set; }
        public string AccountID { get; set; }
        public string SupplierTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public SupplierAddressStructure BillingAddress { get; set; }
        [XmlElement("ShipFromAddress")] public SupplierAddressStructure[] ShipFromAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Product
    {
        public ProductType ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ProductGroup { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class TaxTableEntry
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// XmlSerializer pairs TaxExpirationDateSpecified with this member by name. On reading it
        /// is set true only when the element is present. When it is false the element is left out
        /// on writing, and TaxExpirationDate stays at DateTime.MinValue.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime TaxExpirationDate { get; set; }
        [XmlIgnore] public bool TaxExpirationDateSpecified { get; set; }
        /// <summary>
        /// The entry holds either a TaxAmount or a TaxPercentage element, and both are read into
        /// Item. ItemElementName records which one was present and picks the element name on
        /// writing, so Item alone does not tell an amount from a rate.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntries
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Journal")] public GeneralLedgerEntriesJournal[] Journal { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournal
    {
        public string JournalID { get; set; }
        public string Description { get; set; }
        [XmlElement("Transaction")] public GeneralLedgerEntriesJournalTransaction[] Transaction { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournalTransaction
    {
        public string TransactionID { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime TransactionDate { get; set; }
        public string SourceID { get; set; }
        public string Description { get; set; }
        public string DocArchivalNumber { get; set; }
        public TransactionType TransactionType { get; set; }
        /// <summary>
        /// Unlike TransactionDate just above, this member has no DataType and so carries a full
        /// dateTime with a time of day.
        /// </summary>
        public DateTime GLPostingDate { get; set; }
        [XmlElement("Line")] public GeneralLedgerEntriesJournalTransactionLine[] Line { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournalTransactionLine
    {
        public string RecordID { get; set; }
        public string AccountID { get; set; }
        public string SourceDocumentID { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The side of the line is carried by ItemElementName, not by the sign of Item. For
        /// example, &lt;DebitAmount&gt;150.00&lt;/DebitAmount&gt; gives Item 150.00 with
        /// ItemElementName naming DebitAmount, and &lt;CreditAmount&gt;150.00&lt;/CreditAmount&gt;
        /// gives the same Item with the other name.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType3 ItemElementName { get; set; }
    }
}
