/*
 * Enumerations used by the 1.01_01 model. With no XmlEnum attributes, each member name is the
 * exact XML text, so XmlSerializer refuses a file holding any value not listed, and renaming a
 * member changes the text read and written. The three choice enums stay out of the schema and only
 * record which element name an Item came from.
 */
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model.V1
{
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum TaxAccountingBasis
    {
        C,
        F,
        I,
        S,
        P,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum AddressStructurePTCountry
    {
        PT,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum TaxType
    {
        IVA,
        IS,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum ProductType
    {
        P,
        S,
        O,
        I,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum TransactionType
    {
        N,
        R,
        A,
        J,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum InvoiceStatus
    {
        N,
        S,
        A,
        F,
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public enum InvoiceType
    {
        FT,
        FS,
        FR,
        ND,
        NC,
        VD,
        TV,
        TD,
        AA,
        DA,
        RP,
        RE,
        CS,
        LD,
        RA,
    }

    /// <summary>
    /// Which element a TaxTableEntry's or a Tax's Item was read from.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        /// <summary>
        /// Member names must equal the XmlElement names on Item, because XmlChoiceIdentifier pairs
        /// each element with the member of the same name; renaming one breaks reading and writing.
        /// </summary>
        TaxAmount,
        TaxPercentage,
    }

    /// <summary>
    /// Which element a line's Item was read from.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        CreditAmount,
        DebitAmount,
    }

    /// <summary>
    /// Which element a Currency's Item was read from.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType2
    {
        CurrencyCreditAmount,
        CurrencyDebitAmount,
    }
}
