/*
 * The shared part of an XmlSerializer model of the audit file: the root element, the header, and
 * the address, tax, currency and settlement structures used inside documents. Every type is tied
 * to SaftNamespace, so a file whose root element uses another namespace is not accepted as an
 * AuditFile. Properties map to elements of the same name. The "date" ones keep only the day, and
 * the paired XmlIgnore …Specified flags decide whether an optional value is written and show
 * whether it was read. Tax keeps one of two alternative elements in Item, with ItemElementName
 * recording which one it was.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    /// <summary>
    /// SAF-T PT 1.03_01 audit file, the model every version is converted to.
    /// </summary>
    [XmlType(Namespace = SaftNamespace)]
    [XmlRoot(Namespace = SaftNamespace, IsNullable = false)]
    public class AuditFile
    {
        /// <summary>
        /// Referenced by every XmlType and the XmlRoot of the model, so changing it changes the
        /// namespace expected for all elements.
        /// </summary>
        public const string SaftNamespace = "urn:OECD:StandardAuditFile-Tax:PT_1.03_01";

        /// <summary>
        /// A missing element leaves its property null.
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
        public string TaxRegistrationNumber { get; set; }
        /// <summary>
        /// Enum values are read and written by member name, so XML text that names no member makes
        /// deserialization fail.
        /// </summary>
        public TaxAccountingBasis TaxAccountingBasis { get; set; }
        public string CompanyName { get; set; }
        public string BusinessName { get; set; }
        public AddressStructurePT CompanyAddress { get; set; }
        public string FiscalYear { get; set; }
        /// <summary>
        /// xs:date reads and writes only the day, as yyyy-MM-dd.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime StartDate { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime EndDate { get; set; }
        public string CurrencyCode { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DateCreated { get; set; }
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

    /// <summary>Address of a customer, a shipping point, and (derived) of the company and suppliers.</summary>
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
    /// An empty subclass with its own XmlType, so this address has a distinct XML type while
    /// keeping the same elements.
    /// </summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AddressStructurePT : AddressStructure
    {
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SupplierAddressStructure : AddressStructure
    {
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class ShippingPointStructure
    {
        /// <summary>
        /// An array with XmlElement reads as repeated DeliveryID elements with no wrapper element;
        /// when there are none the property stays null.
        /// </summary>
        [XmlElement("DeliveryID")]
        public string[] DeliveryID { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DeliveryDate { get; set; }
        /// <summary>
        /// XmlSerializer sets this true only when DeliveryDate was present, and when it is false
        /// DeliveryDate is not written.
        /// </summary>
        [XmlIgnore]
        public bool DeliveryDateSpecified { get; set; }
        public AddressStructure Address { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class OrderReferences
    {
        public string OriginatingON { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime OrderDate { get; set; }
        [XmlIgnore]
        public bool OrderDateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class References
    {
        public string Reference { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>Tax of a document line; Item is the TaxPercentage or the TaxAmount.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Tax
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// The element name read picks ItemElementName:
        /// &lt;TaxPercentage&gt;23&lt;/TaxPercentage&gt; gives Item 23 and ItemElementName
        /// TaxPercentage, and on writing ItemElementName chooses the element name again.
        /// </summary>
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType1 ItemElementName { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class MovementTax
    {
        public SAFTPTMovementTaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        /// <summary>
        /// A movement's tax carries only a percentage, with no amount choice.
        /// </summary>
        public decimal TaxPercentage { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class SpecialRegimes
    {
        public string SelfBillingIndicator { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Currency
    {
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Always written, while ExchangeRate is written only when ExchangeRateSpecified is true.
        /// </summary>
        public decimal CurrencyAmount { get; set; }
        public decimal ExchangeRate { get; set; }
        [XmlIgnore]
        public bool ExchangeRateSpecified { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Settlement
    {
        /// <summary>
        /// Kept as text, unlike the decimal SettlementAmount, so it is not checked as a number.
        /// </summary>
        public string SettlementDiscount { get; set; }
        public decimal SettlementAmount { get; set; }
        [XmlIgnore]
        public bool SettlementAmountSpecified { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime SettlementDate { get; set; }
        [XmlIgnore]
        public bool SettlementDateSpecified { get; set; }
    }
}
