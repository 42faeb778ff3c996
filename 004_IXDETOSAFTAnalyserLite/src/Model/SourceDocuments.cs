/*
 * Holds the SourceDocuments part of a SAF-T file as classes that XmlSerializer fills. It has four
 * sections, for sales invoices, movements of goods, working documents and payments, each with
 * control totals and an array of documents whose lines carry the amounts. Every document and line
 * class derives from BaseData and overrides Pk: a document is keyed by its own number, and a line
 * by that number, a colon and its LineNumber. The XML gives a line no reference to its document,
 * so each document's Line setter copies the document number onto the lines when the array is
 * assigned, and a line's Pk depends on that copy. Members marked XmlIgnore, the copied numbers and
 * HashTest, never come from or go to the XML.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    /// <summary>
    /// A section is left null when its element is missing from the file, so code walking the
    /// documents must test each of the four before use.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocuments
    {
        public SourceDocumentsSalesInvoices SalesInvoices { get; set; }
        public SourceDocumentsMovementOfGoods MovementOfGoods { get; set; }
        public SourceDocumentsWorkingDocuments WorkingDocuments { get; set; }
        public SourceDocumentsPayments Payments { get; set; }
    }

    #region SalesInvoices

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoices
    {
        /// <summary>
        /// The entry count stays as the file's text and is not parsed, so it is not checked here
        /// against the length of Invoice.
        /// </summary>
        public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// With no wrapper element, each Invoice child of SalesInvoices becomes one array entry in
        /// file order; the array can be null when the section has no invoices.
        /// </summary>
        [XmlElement("Invoice")]
        public SourceDocumentsSalesInvoicesInvoice[] Invoice { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoice : BaseData
    {
        /// <summary>
        /// Backing field for Line, so the setter can run code on assignment instead of being a
        /// plain auto-property.
        /// </summary>
        private SourceDocumentsSalesInvoicesInvoiceLine[] line;

        public string InvoiceNo { get; set; }
        public SourceDocumentsSalesInvoicesInvoiceDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        public string Period { get; set; }
        /// <summary>
        /// DataType date reads and writes only the calendar day, leaving the time at midnight,
        /// while SystemEntryDate below has no DataType and keeps the full date and time.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime InvoiceDate { get; set; }
        public InvoiceType InvoiceType { get; set; }
        public SpecialRegimes SpecialRegimes { get; set; }
        public string SourceID { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        public string CustomerID { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }

        /// <summary>Setting the lines stamps each with InvoiceNo, which a file gives first.</summary>
        [XmlElement("Line")]
        public SourceDocumentsSalesInvoicesInvoiceLine[] Line
        {
            get { return line; }
            set
            {
                // The stamp uses InvoiceNo as it is at assignment: with InvoiceNo FT 1/5 and two
                // lines numbered 1 and 2, the lines get Pk FT 1/5:1 and FT 1/5:2; setting
                // InvoiceNo later, or putting new line objects into the same array, does not
                // restamp.
                line = value;
                // A null array just clears the lines, with nothing to stamp.
                if (line != null)
                    foreach (var l in line) l.InvoiceNo = InvoiceNo;
            }
        }

        public SourceDocumentsSalesInvoicesInvoiceDocumentTotals DocumentTotals { get; set; }

        /// <summary>Hash computed by the analyser, compared with Hash.</summary>
        [XmlIgnore]
        public string HashTest { get; set; }

        /// <summary>
        /// The key is InvoiceNo alone, so two invoices with the same number in one file share a
        /// key.
        /// </summary>
        public override string Pk { get { return InvoiceNo; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentStatus
    {
        public InvoiceStatus InvoiceStatus { get; set; }
        public DateTime InvoiceStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    /// <summary>Item is the line's DebitAmount or CreditAmount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceLine : BaseData
    {
        public string LineNumber { get; set; }
        [XmlElement("OrderReferences")]
        public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime TaxPointDate { get; set; }
        [XmlElement("References")]
        public References[] References { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both element names map to the one decimal; XmlChoiceIdentifier makes XmlSerializer note
        /// in ItemElementName which name it read and write Item back under that name, so whether
        /// the amount is a debit or a credit is known only from ItemElementName.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        /// <summary>
        /// Not an element of its own; it only records the choice for Item, so set it whenever Item
        /// is set in code.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType5 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        /// <summary>
        /// XmlSerializer's Specified pattern: true after reading when SettlementAmount was present,
        /// and when false the amount is not written; a missing element leaves SettlementAmount at
        /// 0, so this flag tells a missing amount from a zero.
        /// </summary>
        [XmlIgnore]
        public bool SettlementAmountSpecified { get; set; }

        /// <summary>Number of the invoice that holds the line.</summary>
        [XmlIgnore]
        public string InvoiceNo { get; set; }

        /// <summary>
        /// For InvoiceNo FT 1/5 and LineNumber 3 the key is FT 1/5:3; a line never stamped by an
        /// invoice's setter has a null InvoiceNo, which concatenation treats as empty, giving :3
        /// and matching other unstamped lines numbered 3.
        /// </summary>
        public override string Pk { get { return InvoiceNo + ":" + LineNumber; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsSalesInvoicesInvoiceDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
        /// <summary>
        /// Settlement is an array here, one entry per Settlement element under the totals.
        /// </summary>
        [XmlElement("Settlement")]
        public Settlement[] Settlement { get; set; }
    }

    #endregion

    #region MovementOfGoods

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoods
    {
        /// <summary>
        /// Like NumberOfEntries in the other sections, the line count stays as unparsed text.
        /// </summary>
        public string NumberOfMovementLines { get; set; }
        public decimal TotalQuantityIssued { get; set; }
        [XmlElement("StockMovement")]
        public SourceDocumentsMovementOfGoodsStockMovement[] StockMovement { get; set; }
    }

    /// <summary>Item is the CustomerID or the SupplierID.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovement : BaseData
    {
        private SourceDocumentsMovementOfGoodsStockMovementLine[] line;

        public string DocumentNumber { get; set; }
        public SourceDocumentsMovementOfGoodsStockMovementDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        public string Period { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime MovementDate { get; set; }
        public MovementType MovementType { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string TransactionID { get; set; }
        /// <summary>
        /// One string holds the CustomerID or the SupplierID element; read ItemElementName to learn
        /// which party Item names, since the text alone can't tell.
        /// </summary>
        [XmlElement("CustomerID", typeof(string))]
        [XmlElement("SupplierID", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType6 ItemElementName { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public string MovementComments { get; set; }
        public ShippingPointStructure ShipTo { get; set; }
        public ShippingPointStructure ShipFrom { get; set; }
        /// <summary>
        /// MovementEndTime is optional through MovementEndTimeSpecified, while MovementStartTime
        /// has no flag, so it is always written and reads as DateTime.MinValue when the element is
        /// missing.
        /// </summary>
        public DateTime MovementEndTime { get; set; }
        [XmlIgnore]
        public bool MovementEndTimeSpecified { get; set; }
        public DateTime MovementStartTime { get; set; }
        public string ATDocCodeID { get; set; }

        /// <summary>Setting the lines stamps each with DocumentNumber, which a file gives first.</summary>
        [XmlElement("Line")]
        public SourceDocumentsMovementOfGoodsStockMovementLine[] Line
        {
            get { return line; }
            set
            {
                // Same stamping as the invoice, with DocumentNumber as it stands when the array is
                // assigned.
                line = value;
                if (line != null)
                    foreach (var l in line) l.DocumentNumber = DocumentNumber;
            }
        }

        public SourceDocumentsMovementOfGoodsStockMovementDocumentTotals DocumentTotals { get; set; }

        /// <summary>
        /// Kept out of the XML, so it is null after reading until the analyser sets it.
        /// </summary>
        [XmlIgnore]
        public string HashTest { get; set; }

        /// <summary>
        /// Keyed by DocumentNumber, which working documents also use for their Pk, so keys of the
        /// two kinds can match when their numbers match.
        /// </summary>
        public override string Pk { get { return DocumentNumber; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
    {
        public MovementStatus MovementStatus { get; set; }
        public DateTime MovementStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
        public SAFTPTSourceBilling SourceBilling { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementLine : BaseData
    {
        public string LineNumber { get; set; }
        [XmlElement("OrderReferences")]
        public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Debit or credit choice as on invoice lines, recorded in its own choice enum
        /// ItemChoiceType7.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType7 ItemElementName { get; set; }
        /// <summary>
        /// Movement lines take MovementTax, not the Tax type that invoice and work-document lines
        /// use.
        /// </summary>
        public MovementTax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore]
        public bool SettlementAmountSpecified { get; set; }

        /// <summary>
        /// Filled only by the movement's Line setter, so it stays null for a line built or read on
        /// its own.
        /// </summary>
        [XmlIgnore]
        public string DocumentNumber { get; set; }

        public override string Pk { get { return DocumentNumber + ":" + LineNumber; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
    {
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
        public Currency Currency { get; set; }
    }

    #endregion

    #region WorkingDocuments

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocuments
    {
        public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// WorkDocument elements gather into this array as Invoice does in SalesInvoices.
        /// </summary>
        [XmlElement("WorkDocument")]
        public SourceDocumentsWorkingDocumentsWorkDocument[] WorkDocument { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocument : BaseData
    {
        private SourceDocumentsWorkingDocumentsWorkDocumentLine[] line;

        public string DocumentNumber { get; set; }
        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus DocumentStatus { get; set; }
        public string Hash { get; set; }
        public string HashControl { get; set; }
        public string Period { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime WorkDate { get; set; }
        public WorkType WorkType { get; set; }
        public string SourceID { get; set; }
        public string EACCode { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string CustomerID { get; set; }

        /// <summary>Setting the lines stamps each with DocumentNumber, which a file gives first.</summary>
        [XmlElement("Line")]
        public SourceDocumentsWorkingDocumentsWorkDocumentLine[] Line
        {
            get { return line; }
            set
            {
                // Stamps DocumentNumber onto each line, under the same timing rule as the invoice
                // setter.
                line = value;
                if (line != null)
                    foreach (var l in line) l.DocumentNumber = DocumentNumber;
            }
        }

        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals DocumentTotals { get; set; }

        [XmlIgnore]
        public string HashTest { get; set; }

        public override string Pk { get { return DocumentNumber; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus
    {
        /// <summary>
        /// Unlike the invoice and movement statuses, this one carries no SourceBilling.
        /// </summary>
        public WorkStatus WorkStatus { get; set; }
        public DateTime WorkStatusDate { get; set; }
        public string Reason { get; set; }
        public string SourceID { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsWorkingDocumentsWorkDocumentLine : BaseData
    {
        public string LineNumber { get; set; }
        [XmlElement("OrderReferences")]
        public OrderReferences[] OrderReferences { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal UnitPrice { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime TaxPointDate { get; set; }
        public string Description { get; set; }
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType8 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore]
        public bool SettlementAmountSpecified { get; set; }

        /// <summary>
        /// Set only by the work document's Line setter.
        /// </summary>
        [XmlIgnore]
        public string DocumentNumber { get; set; }

        public override string Pk { get { return DocumentNumber + ":" + LineNumber; } }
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

    #region Payments

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPayments
    {
        public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// Payment elements gather into this array; it can be null when the section is empty.
        /// </summary>
        [XmlElement("Payment")]
        public SourceDocumentsPaymentsPayment[] Payment { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPaymentsPayment : BaseData
    {
        private SourceDocumentsPaymentsPaymentLine[] line;

        /// <summary>
        /// The reference number that both Pk and each line's DocNo take.
        /// </summary>
        public string PaymentRefNo { get; set; }
        public string Period { get; set; }
        public string TransactionID { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime TransactionDate { get; set; }
        public PaymentType PaymentType { get; set; }
        public SourceDocumentsPaymentsPaymentDocumentStatus DocumentStatus { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public string CustomerID { get; set; }

        /// <summary>Setting the lines stamps each with PaymentRefNo, which a file gives first.</summary>
        [XmlElement("Line")]
        public SourceDocumentsPaymentsPaymentLine[] Line
        {
            get { return line; }
            set
            {
                // Payment lines are stamped into DocNo, not into a property named DocumentNumber,
                // so code that reads document numbers across line kinds must treat this one apart.
                line = value;
                if (line != null)
                    foreach (var l in line) l.DocNo = PaymentRefNo;
            }
        }

        public SourceDocumentsPaymentsPaymentDocumentTotals DocumentTotals { get; set; }

        public override string Pk { get { return PaymentRefNo; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPaymentsPaymentDocumentStatus
    {
        /// <summary>
        /// Payment status holds only the status and its date, with no Reason or SourceID.
        /// </summary>
        public PaymentStatus PaymentStatus { get; set; }
        public DateTime PaymentStatusDate { get; set; }
    }

    /// <summary>Item is the line's DebitAmount or CreditAmount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPaymentsPaymentLine : BaseData
    {
        public string LineNumber { get; set; }
        /// <summary>
        /// One entry per SourceDocumentID element, so one payment line can list several settled
        /// documents.
        /// </summary>
        [XmlElement("SourceDocumentID")]
        public SourceDocumentsPaymentsPaymentLineSourceDocumentID[] SourceDocumentID { get; set; }
        /// <summary>
        /// No Specified flag here: SettlementAmount is always written and reads as 0 when absent.
        /// </summary>
        public decimal SettlementAmount { get; set; }
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        /// <summary>
        /// Debit or credit choice for the payment line, in its own enum ItemChoiceType9.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType9 ItemElementName { get; set; }
        public Tax Tax { get; set; }
        public string TaxExemptionReason { get; set; }

        /// <summary>Reference number of the receipt that holds the line.</summary>
        [XmlIgnore]
        public string DocNo { get; set; }

        public override string Pk { get { return DocNo + ":" + LineNumber; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPaymentsPaymentLineSourceDocumentID
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime InvoiceDate { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SourceDocumentsPaymentsPaymentDocumentTotals
    {
        /// <summary>
        /// Payment totals have no Currency, unlike the other three kinds of document.
        /// </summary>
        public decimal TaxPayable { get; set; }
        public decimal NetTotal { get; set; }
        public decimal GrossTotal { get; set; }
    }

    #endregion
}
