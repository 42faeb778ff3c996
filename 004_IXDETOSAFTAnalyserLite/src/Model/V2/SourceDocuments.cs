/*
 * Models the SourceDocuments block of the same SAF-T PT 1.02_01 file: sales invoices, movements of
 * goods and working documents. Each kind is a summary element holding control totals and an array
 * of documents. Each document carries a status, the Hash text, lines and document totals. The
 * supporting structures at the end (currency, taxes, order references, settlements, shipping
 * points) are shared by the three document kinds. All classes follow the conventions of the root
 * model: integer schema types as strings, Specified flags for optional values, and
 * value-plus-choice pairs for elements that may take one of two names.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model.V2
{
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocuments
    {
        /// <summary>
        /// A section absent from the file leaves its property null, so each of the three has to be
        /// checked before its documents are read.
        /// </summary>
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }
        public SourceDocumentsMovementOfGoods MovementOfGoods { get; set; }
        public SourceDocumentsWorkingDocuments WorkingDocuments { get; set; }
    }

    #region SalesInvoices
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoices
    {
        /// <summary>
        /// NumberOfEntries, TotalDebit and TotalCredit are taken as written in the file; nothing in
        /// these classes derives them from the Invoice array.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("Invoice")] public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoice
    {
        public string InvoiceNo { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentStatus DocumentStatus { get; set; }
        /// <summary>
        /// Hash and HashControl are kept exactly as the file's text. A signature check over the
        /// document needs Hash in this unaltered form, so nothing here trims or decodes it.
        /// </summary>
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        /// <summary>
        /// InvoiceDate is date only, while SystemEntryDate below has no DataType and keeps the time
        /// of day to the second.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime InvoiceDate { get; set; }
        public InvoiceType InvoiceType { get; set; }
        [XmlElement(DataType = "integer")] public string SelfBillingIndicator { get; set; }
        public string SourceID { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        public string CustomerID { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        [XmlElement("Line")] public SourceDocumentsSalesInvoicesInvoiceLine[] Line { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentStatus
    {
        /// <summary>
        /// A status text that is not a member of the InvoiceStatus enum makes deserialization
        /// throw, as with every enum-typed member here.
        /// </summary>
        public InvoiceStatus InvoiceStatus { get; set; }
        public DateTime InvoiceStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SourceBilling SourceBilling { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceLine
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string LineNumber { get; set; }
        /// <summary>
        /// OrderReferences and References are repeated elements with no wrapper. A line may carry
        /// several of each, and none leaves the array unset.
        /// </summary>
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// This member is a plain DateTime without a Specified flag, so a line lacking the element
        /// keeps the default DateTime value instead of failing.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime TaxPointDate { get; set; }
        [XmlElement("References")] public References[] References { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The line amount is either CreditAmount or DebitAmount, and ItemElementName records
        /// which. For example, &lt;CreditAmount&gt;12.50&lt;/CreditAmount&gt; gives Item 12.50 with
        /// the CreditAmount choice, so a credit is not stored as a negative number.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType4 ItemElementName { get; set; }
        /// <summary>
        /// Invoice and work document lines use Tax, whose value may be an amount or a percentage.
        /// Stock movement lines use MovementTax instead, which has only a percentage.
        /// </summary>
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        /// <summary>
        /// SettlementAmount is optional: SettlementAmountSpecified is true only when the element
        /// was read. When it is false the amount stays 0 and is not written back.
        /// </summary>
        public decimal SettlementAmount { get; set; }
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
        /// Zero or more Settlement elements follow the currency block directly, each with its own
        /// optional amount and date.
        /// </summary>
        [XmlElement("Settlement")] public Settlement[] Settlement { get; set; }
    }
    #endregion

    #region MovementOfGoods
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoods
    {
        /// <summary>
        /// Movements of goods are summarised by a line count and a total quantity, not by debit and
        /// credit totals as in the other two sections.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfMovementLines { get; set; }
        public decimal TotalQuantityIssued { get; set; }
        [XmlElement("StockMovement")] public SourceDocumentsMovementOfGoodsStockMovement[] StockMovement { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovement
    {
        public string DocumentNumber { get; set; }
        public SourceDocumentsMovementOfGoodsStockMovementDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime MovementDate { get; set; }
        public MovementType MovementType { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        /// <summary>
        /// The counterparty is either a CustomerID or a SupplierID element, and both are read as
        /// text into Item. For example, &lt;SupplierID&gt;F12&lt;/SupplierID&gt; gives Item "F12"
        /// with ItemElementName naming SupplierID.
        /// </summary>
        [XmlElement("CustomerID", typeof(string))]
        [XmlElement("SupplierID", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType5 ItemElementName { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public string MovementComments { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        /// <summary>
        /// MovementEndTime is optional and paired with MovementEndTimeSpecified, whereas
        /// MovementStartTime has no flag and is always written.
        /// </summary>
        public DateTime MovementEndTime { get; set; }
        [XmlIgnore] public bool MovementEndTimeSpecified { get; set; }
        public DateTime MovementStartTime { get; set; }
        public string ATDocCodeID { get; set; }
        [XmlElement("Line")] public SourceDocumentsMovementOfGoodsStockMovementLine[] Line { get; set; }
        public SourceDocumentsMovementOfGoodsStockMovementDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
    {
        public MovementStatus MovementStatus { get; set; }
        public DateTime MovementStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SourceBilling SourceBilling { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementLine
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        public string Description { get; set; }
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType6 ItemElementName { get; set; }
        /// <summary>
        /// MovementTax, not Tax, so a movement line can carry a tax rate but not a fixed tax
        /// amount.
        /// </summary>
        public MovementTax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        /// <summary>
        /// Currency is a class member and stays null when the document is in the file's own
        /// currency and the element is absent.
        /// </summary>
        public Currency Currency { get; set; }
    }
    #endregion

    #region WorkingDocuments
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocuments
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        [XmlElement("WorkDocument")] public SourceDocumentsWorkingDocumentsWorkDocument[] WorkDocument { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocument
    {
        public string DocumentNumber { get; set; }
        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        [XmlElement(DataType = "integer")] public string Period { get; set; }
        [XmlElement(DataType = "date")] public DateTime WorkDate { get; set; }
        public WorkType WorkType { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string CustomerID { get; set; }
        [XmlElement("Line")] public SourceDocumentsWorkingDocumentsWorkDocumentLine[] Line { get; set; }
        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals DocumentTotals { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus
    {
        /// <summary>
        /// Unlike the invoice and movement status classes, this one has no SourceBilling member.
        /// </summary>
        public WorkStatus WorkStatus { get; set; }
        public DateTime WorkStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentLine
    {
        [XmlElement(DataType = "nonNegativeInteger")] public string LineNumber { get; set; }
        [XmlElement("OrderReferences")] public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")] public DateTime TaxPointDate { get; set; }
        public string Description { get; set; }
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType7 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
    }
    #endregion

    #region Estruturas de suporte
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Currency
    {
        public string CurrencyCode { get; set; }
        /// <summary>
        /// ExchangeRate is optional and tracked by ExchangeRateSpecified. CurrencyAmount has no
        /// flag and reads 0 when missing.
        /// </summary>
        public decimal CurrencyAmount { get; set; }
        public decimal ExchangeRate { get; set; }
        [XmlIgnore] public bool ExchangeRateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class MovementTax
    {
        public SAFTPTMovementTaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// A plain decimal with no choice field, so it is always written under the TaxPercentage
        /// element name.
        /// </summary>
        public decimal TaxPercentage { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class OrderReferences
    {
        public string OriginatingON { get; set; }
        /// <summary>
        /// OrderDate is optional. OrderDateSpecified tells a missing date apart from
        /// DateTime.MinValue, while OriginatingON stays null when absent.
        /// </summary>
        [XmlElement(DataType = "date")] public DateTime OrderDate { get; set; }
        [XmlIgnore] public bool OrderDateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class References
    {
        public string Reference { get; set; }
        public string Reason { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Settlement
    {
        /// <summary>
        /// SettlementDiscount is kept as free text. Amount and date each have their own Specified
        /// flag, so either may appear without the other.
        /// </summary>
        public string SettlementDiscount { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore] public bool SettlementAmountSpecified { get; set; }
        [XmlElement(DataType = "date")] public DateTime SettlementDate { get; set; }
        [XmlIgnore] public bool SettlementDateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class ShippingPointStructure
    {
        /// <summary>
        /// DeliveryID may repeat, giving several identifiers for one shipping point. DeliveryDate
        /// is optional through DeliveryDateSpecified.
        /// </summary>
        [XmlElement("DeliveryID")] public string[] DeliveryID { get; set; }
        [XmlElement(DataType = "date")] public DateTime DeliveryDate { get; set; }
        [XmlIgnore] public bool DeliveryDateSpecified { get; set; }
        public AddressStructure Address { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Tax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// As in TaxTableEntry, Item holds either a TaxAmount or a TaxPercentage. For example,
        /// &lt;TaxPercentage&gt;23&lt;/TaxPercentage&gt; gives Item 23 with the TaxPercentage
        /// choice, which must be read before treating Item as a rate.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore] public ItemChoiceType1 ItemElementName { get; set; }
    }
    #endregion
}
