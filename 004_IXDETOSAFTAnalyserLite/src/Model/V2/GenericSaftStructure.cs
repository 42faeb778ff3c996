using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Cinch;

namespace IXDETO.SAFTAnalyserLite.Model.V2
{
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    public enum TaxType
    {
        IVA,
        IS,
        NS,
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum WithholdingTaxType
    {
        IRS,
        IRC,
        IS,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum PaymentMechanism
    {
        CC,
        CD,
        CH,
        CS,
        LC,
        MB,
        NU,
        PR,
        TB,
        TR,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum InvoiceStatus
    {
        N,
        S,
        A,
        R,
        F,
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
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

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum WorkType
    {
        DC,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum WorkStatus
    {
        N,
        A,
        F,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum MovementType
    {
        GR,
        GT,
        GA,
        GC,
        GD,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum MovementStatus
    {
        N,
        T,
        A,
        R,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum ProductType
    {
        P,
        S,
        O,
        I,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum SourceBilling
    {
        P,
        I,
        M,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum TransactionType
    {
        N,
        R,
        A,
        J,
    }

    [Serializable]
    [XmlRoot(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum TaxAccountingBasis
    {
        C,
        F,
        I,
        S,
        E,
        P,
    }

    [Serializable]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01")]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum SAFTPTMovementTaxType
    {
        IVA,
        NS,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        TaxAmount,
        TaxPercentage,
    }

    [Serializable]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType2
    {
        CustomerID,
        SupplierID,
    }

    [Serializable]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType3
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType4
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    public enum ItemChoiceType5
    {
        CustomerID,
        SupplierID,
    }

    [Serializable]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    public enum ItemChoiceType6
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    public enum ItemChoiceType7
    {
        CreditAmount,
        DebitAmount,
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [XmlType(Namespace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        TaxAmount,
        TaxPercentage,
    }

}
