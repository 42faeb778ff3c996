/*
 * The general-ledger section of the model, nested as totals, then journals, then transactions,
 * then entry lines. Journals, transactions and lines derive from BaseData, each returning its own
 * identifier as Pk so an error can point at that row. Each line holds one amount in Item, and
 * ItemElementName tells whether it came from a CreditAmount or a DebitAmount element.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntries
    {
        /// <summary>
        /// Kept as text, so it is not checked as a number; the totals are decimals.
        /// </summary>
        public string NumberOfEntries { get; set; }
        public decimal TotalDebit { get; set; }
        public decimal TotalCredit { get; set; }
        /// <summary>
        /// Repeated Journal elements directly under this element; null when there are none.
        /// </summary>
        [XmlElement("Journal")]
        public GeneralLedgerEntriesJournal[] Journal { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournal : BaseData
    {
        public string JournalID { get; set; }
        public string Description { get; set; }
        [XmlElement("Transaction")]
        public GeneralLedgerEntriesJournalTransaction[] Transaction { get; set; }

        /// <summary>
        /// Null when the element is missing.
        /// </summary>
        public override string Pk { get { return JournalID; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournalTransaction : BaseData
    {
        public string TransactionID { get; set; }
        public string Period { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime TransactionDate { get; set; }
        public string SourceID { get; set; }
        public string Description { get; set; }
        public string DocArchivalNumber { get; set; }
        public TransactionType TransactionType { get; set; }
        /// <summary>
        /// With no "date" DataType this is xs:dateTime, so its time is kept, unlike
        /// TransactionDate.
        /// </summary>
        public DateTime GLPostingDate { get; set; }
        [XmlElement("Line")]
        public GeneralLedgerEntriesJournalTransactionLine[] Line { get; set; }

        public override string Pk { get { return TransactionID; } }
    }

    /// <summary>A ledger entry line; Item is its DebitAmount or CreditAmount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedgerEntriesJournalTransactionLine : BaseData
    {
        public string RecordID { get; set; }
        public string AccountID { get; set; }
        public string SourceDocumentID { get; set; }
        /// <summary>
        /// Also xs:dateTime, keeping the time.
        /// </summary>
        public DateTime SystemEntryDate { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// An amount read as DebitAmount 100 gives Item 100 and ItemElementName DebitAmount; the
        /// default, CreditAmount, is used when a new line is written without setting it.
        /// </summary>
        [XmlElement("CreditAmount", typeof(decimal))]
        [XmlElement("DebitAmount", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType4 ItemElementName { get; set; }

        /// <summary>
        /// The line's RecordID becomes its Pk.
        /// </summary>
        public override string Pk { get { return RecordID; } }
    }
}
