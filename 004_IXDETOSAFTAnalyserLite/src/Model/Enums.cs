/*
 * Value sets for the model's enum properties, which XmlSerializer reads and writes by member name.
 * The ItemChoiceType enums name the alternative elements a choice-identified Item property may
 * hold, and their member names must match those element names exactly. Being kept out of the
 * schema, they exist only to tell the serializer which element an Item came from or should be
 * written as.
 */
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    /// <summary>
    /// The member names are the XML text itself; renaming or removing one makes files that use it
    /// fail to load.
    /// </summary>
    public enum TaxAccountingBasis { C, E, F, I, P, R, S, T }

    public enum ProductType { P, S, O, E, I }

    public enum TaxType { IVA, IS, NS }

    public enum SAFTPTMovementTaxType { IVA, NS }

    public enum TransactionType { N, R, A, J }

    /// <summary>
    /// Only the names matter in XML; the numeric values follow declaration order and are never
    /// written.
    /// </summary>
    public enum InvoiceType { FT, FS, FR, ND, NC, VD, TV, TD, AA, DA, RP, RE, CS, LD, RA }

    public enum InvoiceStatus { N, S, A, R, F }

    public enum SAFTPTSourceBilling { P, I, M }

    public enum MovementType { GR, GT, GA, GC, GD }

    public enum MovementStatus { N, T, A, F, R }

    public enum WorkType { CM, CC, FC, FO, NE, OU, OR, PF, DC, RP, RE, CS, LD, RA }

    public enum WorkStatus { N, A, F }

    /// <summary>
    /// PaymentType and PaymentStatus, like the other enums, accept no value outside their listed
    /// members.
    /// </summary>
    public enum PaymentType { RC, RG }

    public enum PaymentStatus { N, A }

    /// <summary>Which element a Tax's Item holds.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType1 { TaxAmount, TaxPercentage }

    /// <summary>Which element a TaxTableEntry's Item holds.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType2 { TaxAmount, TaxPercentage }

    /// <summary>Ledger entry line amount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType4 { CreditAmount, DebitAmount }

    /// <summary>Invoice line amount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType5 { CreditAmount, DebitAmount }

    /// <summary>Stock movement party.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType6 { CustomerID, SupplierID }

    /// <summary>Stock movement line amount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType7 { CreditAmount, DebitAmount }

    /// <summary>Working document line amount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType8 { CreditAmount, DebitAmount }

    /// <summary>Payment line amount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace, IncludeInSchema = false)]
    public enum ItemChoiceType9 { CreditAmount, DebitAmount }
}
