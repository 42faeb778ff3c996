/*
 * The master-files part of the model: ledger accounts, customers, suppliers, products and the tax
 * table. The first four are repeated elements placed directly under MasterFiles, while the tax
 * entries sit inside a TaxTable wrapper element. Each row type derives from BaseData and exposes
 * its identifier as Pk. For tax entries that key joins three fields into one string. A tax entry's
 * rate or amount shares one Item, and ItemElementName records which element it came from.
 */
using System;
using System.Xml.Serialization;

namespace IXDETO.SAFTAnalyserLite.Model
{
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class AuditFileMasterFiles
    {
        /// <summary>
        /// XmlElement on an array gives repeated GeneralLedger elements with no wrapper; null when
        /// absent.
        /// </summary>
        [XmlElement("GeneralLedger")]
        public GeneralLedger[] GeneralLedger { get; set; }
        [XmlElement("Customer")]
        public Customer[] Customer { get; set; }
        [XmlElement("Supplier")]
        public Supplier[] Supplier { get; set; }
        [XmlElement("Product")]
        public Product[] Product { get; set; }
        /// <summary>
        /// XmlArrayItem makes this a TaxTable element containing TaxTableEntry children; IsNullable
        /// false keeps null entries from being written as nil elements.
        /// </summary>
        [XmlArrayItem("TaxTableEntry", IsNullable = false)]
        public TaxTableEntry[] TaxTable { get; set; }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class GeneralLedger : BaseData
    {
        public string AccountID { get; set; }
        public string AccountDescription { get; set; }
        /// <summary>
        /// Plain decimals with no Specified flag, so both balances are always written, as 0 when
        /// unset.
        /// </summary>
        public decimal OpeningDebitBalance { get; set; }
        public decimal OpeningCreditBalance { get; set; }

        public override string Pk { get { return AccountID; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Customer : BaseData
    {
        public string CustomerID { get; set; }
        public string AccountID { get; set; }
        public string CustomerTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        public AddressStructure BillingAddress { get; set; }
        /// <summary>
        /// Repeated ShipToAddress elements; a customer may have none, which leaves null.
        /// </summary>
        [XmlElement("ShipToAddress")]
        public AddressStructure[] ShipToAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string SelfBillingIndicator { get; set; }

        public override string Pk { get { return CustomerID; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Supplier : BaseData
    {
        public string SupplierID { get; set; }
        public string AccountID { get; set; }
        public string SupplierTaxID { get; set; }
        public string CompanyName { get; set; }
        public string Contact { get; set; }
        /// <summary>
        /// The supplier-specific address type, with the same elements as AddressStructure.
        /// </summary>
        public SupplierAddressStructure BillingAddress { get; set; }
        [XmlElement("ShipFromAddress")]
        public SupplierAddressStructure[] ShipFromAddress { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string SelfBillingIndicator { get; set; }

        public override string Pk { get { return SupplierID; } }
    }

    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class Product : BaseData
    {
        /// <summary>
        /// Read by member name, so a product type outside the enum fails the load.
        /// </summary>
        public ProductType ProductType { get; set; }
        public string ProductCode { get; set; }
        public string ProductGroup { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }

        /// <summary>
        /// Keyed by ProductCode.
        /// </summary>
        public override string Pk { get { return ProductCode; } }
    }

    /// <summary>Item is the TaxPercentage or the TaxAmount; the key joins type, region and code.</summary>
    [XmlType(Namespace = AuditFile.SaftNamespace)]
    public class TaxTableEntry : BaseData
    {
        public TaxType TaxType { get; set; }
        public string TaxCountryRegion { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime TaxExpirationDate { get; set; }
        [XmlIgnore]
        public bool TaxExpirationDateSpecified { get; set; }
        [XmlElement("TaxAmount", typeof(decimal))]
        [XmlElement("TaxPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType2 ItemElementName { get; set; }

        /// <summary>
        /// For example, TaxType IVA, region "X" and code "Y" give "IVA:X:Y"; a null region formats
        /// as empty, giving "IVA::Y".
        /// </summary>
        public override string Pk { get { return string.Format("{0}:{1}:{2}", TaxType, TaxCountryRegion, TaxCode); } }
    }
}
