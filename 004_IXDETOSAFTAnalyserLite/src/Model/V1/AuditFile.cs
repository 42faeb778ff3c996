/*
 * Maps the older 1.01_01 SAF-T layout onto classes that XmlSerializer fills, apart from the main
 * model: the header, master files, general ledger entries and sales invoices with their lines.
 * AuditFile is the root element, and every type is bound to SaftNamespace, so Deserialize refuses
 * a file whose root uses another namespace with an InvalidOperationException. MasterFiles comes
 * back as one object array holding GeneralLedger, Customer, Supplier, Product and TaxTable entries
 * mixed in file order, so each entry must be type-tested before use. Several shapes differ from
 * the main model, such as a single References and Settlement where that model keeps arrays, and a
 * status held directly on the invoice.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model.V1
{
    /// <summary>
    /// SAF-T PT 1.01_01 file, with the members that ConvertV1ToV3 reads. Elements in the order of the schema.
    /// </summary>
    [XmlType(Namespace = SaftNamespace)]
    [XmlRoot(Namespace = SaftNamespace, IsNullable = false)]
    public class AuditFile
    {
        /// <summary>
        /// One namespace URI for every XmlType and the XmlRoot; a change here changes which files
        /// this model can read, and internal keeps it within the assembly.
        /// </summary>
        internal const string SaftNamespace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01";

        /// <summary>
        /// Header values are taken as the file gives them; nothing here checks FiscalYear against
        /// StartDate or EndDate.
        /// </summary>
        public Header Header { get; set; }
        /// <summary>
        /// The master records in the mixed order of the file's choice.
        /// </summary>
        [XmlArrayItem("GeneralLedger", typeof(GeneralLedger), IsNullable = false)]
        [XmlArrayItem("Customer", typeof(Customer), IsNullable = false)]
        [XmlArrayItem("Supplier", typeof(Supplier), IsNullable = false)]
        [XmlArrayItem("Product", typeof(Product), IsNullable = false)]
        [XmlArrayItem("TaxTable", typeof(TaxTable), IsNullable = false)]
        public object[] MasterFiles { get; set; }
        /// <summary>
        /// Left null when the file has no GeneralLedgerEntries element, as are Header and
        /// SourceDocuments when theirs are missing.
        /// </summary>
        public GeneralLedgerEntries GeneralLedgerEntries { get; set; }
        public SourceDocuments SourceDocuments { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Header
    {
        public string AuditFileVersion { get; set; }
        public string CompanyID { get; set; }
        /// <summary>
        /// DataType integer on a string keeps the digits as the text read, so no numeric range
        /// limits them.
        /// </summary>
        [XmlElement(DataType = "integer")] public string TaxRegistrationNumber { get; set; }
        public TaxAccountingBasis TaxAccountingBasis { get; set; }
        public string CompanyName { get; set; }
        public string BusinessName { get; set; }
        /// <summary>
        /// The company address uses the PT structure, whose Country enum has a single member; any
        /// other country text makes reading fail.
        /// </summary>
        public AddressStructurePT CompanyAddress { get; set; }
        [XmlElement(DataType = "integer")] public string FiscalYear { get; set; }
        /// <summary>
        /// StartDate and EndDate are day-only dates, read and written without a time part.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime StartDate { get; set; }
        [XmlElement(DataType = "date")] public DateTime EndDate { get; set; }
        public string CurrencyCode { get; set; }
        [XmlElement(DataType = "date")] public DateTime DateCreated { get; set; }
        public string TaxEntity { get; set; }
        public string ProductCompanyTaxID { get; set; }
        public string SoftwareCertificateNumber { get; set; }
        public string ProductID { get; set; }
        public string ProductVersion { get; set; }
        public string HeaderComment { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
    }

    /// <summary>
    /// Same fields as AddressStructure, but Country is an enum, not free text.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AddressStructurePT
    {
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string AddressDetail { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Region { get; set; }
        public AddressStructurePTCountry Country { get; set; }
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

    /// <summary>
    /// Field for field equal to AddressStructure, yet a separate type, so a supplier address can't
    /// be assigned where a customer address is expected without copying.
    /// </summary>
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

    #region MasterFiles
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedger
    {
        public string AccountID { get; set; }
        public string AccountDescription { get; set; }
        /// <summary>
        /// Opening balances come as separate debit and credit values, not as one signed amount.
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
        public AddressStructure ShipToAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        /// <summary>
        /// SelfBillingIndicator has the integer schema type but is kept as text, as on the invoice.
        /// </summary>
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
        public SupplierAddressStructure ShipFromAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Product
    {
        /// <summary>
        /// ProductType must be one of the four enum members, or reading fails.
        /// </summary>
        public ProductType ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ProductGroup { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class TaxTable
    {
        /// <summary>
        /// One TaxTable gathers all its TaxTableEntry children into one array.
        /// </summary>
        [XmlElement("TaxTableEntry")] public TaxTableEntry[] TaxTableEntry { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class TaxTableEntry
    {
        /// <summary>
        /// TaxType accepts only its two enum members; other text makes reading fail.
        /// </summary>
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        [XmlElement(DataType = "date")] public DateTime TaxExpirationDate { get; set; }
        /// <summary>
        /// Set by XmlSerializer when TaxExpirationDate was present; when false the date is not
        /// written, and the property stays DateTime.MinValue after reading.
        /// </summary>
        [XmlIgnore] public bool TaxExpirationDateSpecified { get; set; }
        /// <summary>
        /// One decimal holds a TaxAmount or a TaxPercentage; ItemElementName tells which, so a
        /// value of 10 means a rate or an amount only through that flag.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }
    #endregion

    #region GeneralLedgerEntries
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntries
    {
        [XmlElement(DataType = "integer")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// Journals, then their transactions and lines, nest as arrays, and each can be null when
        /// the parent has no such children.
        /// </summary>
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
        /// <summary>
        /// Period carries the integer schema type but is held as text.
        /// </summary>
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime TransactionDate { get; set; }
        public string SourceID { get; set; }
        public string Description { get; set; }
        public string DocArchivalNumber { get; set; }
        public TransactionType TransactionType { get; set; }
        /// <summary>
        /// GLPostingDate has no DataType, so it keeps date and time, unlike TransactionDate.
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
        /// <summary>
        /// SystemEntryDate keeps date and time, having no DataType.
        /// </summary>
        public DateTime SystemEntryDate { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Credit or debit choice on a ledger line, using ItemChoiceType1, the same choice enum as
        /// invoice lines in this model.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }
    #endregion

    #region SourceDocuments
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocuments
    {
        /// <summary>
        /// Only SalesInvoices is mapped; other source document sections in a file have no member
        /// here, so the serializer passes over them.
        /// </summary>
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoices
    {
        [XmlElement(DataType = "integer")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Invoice")] public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoice
    {
        public string InvoiceNo { get; set; }
        /// <summary>
        /// The status sits directly on the invoice here, where the main model wraps it in
        /// DocumentStatus with a date and a reason.
        /// </summary>
        public InvoiceStatus InvoiceStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime InvoiceDate { get; set; }
        public InvoiceType InvoiceType { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        public string CustomerID { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        /// <summary>
        /// Plain auto-property: lines here get no invoice number and no Pk, unlike the main model's
        /// setter.
        /// </summary>
        [XmlElement("Line")] public SourceDocumentsSalesInvoicesInvoiceLine[] Line { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceLine
    {
        /// <summary>
        /// LineNumber has the integer schema type but is held as text, so it sorts as text: 10
        /// comes before 2 in an ordinal string sort.
        /// </summary>
        [XmlElement(DataType = "integer")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")] public DateTime TaxPointDate { get; set; }
        /// <summary>
        /// A single References per line, while the main model takes an array.
        /// </summary>
        public References References { get; set; }
        public string Description { get; set; }
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        /// <summary>
        /// SettlementAmount is optional through SettlementAmountSpecified, which stays false when
        /// the element is missing.
        /// </summary>
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
        /// <summary>
        /// One Settlement per invoice totals, while the main model takes an array.
        /// </summary>
        public Settlement Settlement { get; set; }
    }
    #endregion

    #region Estruturas de suporte
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Tax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// Tax amount or percentage, as for TaxTableEntry, sharing ItemChoiceType.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Currency
    {
        /// <summary>
        /// A currency code with one amount, whose element name, credit or debit, ItemElementName
        /// records.
        /// </summary>
        public string CurrencyCode { get; set; }
        [XmlElement("CurrencyCreditAmount", typeof(decimal))]
        [XmlElement("CurrencyDebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType2 ItemElementName { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class OrderReferences
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")] public DateTime OrderDate { get; set; }
        /// <summary>
        /// OrderDate is optional; check OrderDateSpecified before relying on OrderDate.
        /// </summary>
        [XmlIgnore] public bool OrderDateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class References
    {
        public CreditNote CreditNote { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class CreditNote
    {
        /// <summary>
        /// Reference and Reason are plain text, and no link to the document they name is resolved
        /// here.
        /// </summary>
        public string Reference { get; set; }
        public string Reason { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Settlement
    {
        /// <summary>
        /// SettlementDiscount is free text, not a number.
        /// </summary>
        public string SettlementDiscount { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
        [XmlElement(DataType = "date")] public DateTime SettlementDate { get; set; }
        /// <summary>
        /// Both the amount and the date are optional, each with its own Specified flag.
        /// </summary>
        [XmlIgnore] public bool SettlementDateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class ShippingPointStructure
    {
        public string DeliveryID { get; set; }
        [XmlElement(DataType = "date")] public DateTime DeliveryDate { get; set; }
        [XmlIgnore] public bool DeliveryDateSpecified { get; set; }
        /// <summary>
        /// Address uses AddressStructure, so Country here is free text.
        /// </summary>
        public AddressStructure Address { get; set; }
    }
    #endregion
}
