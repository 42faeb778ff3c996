/*
 * Builds a version-3 audit file model from a parsed version-1 audit file by copying it section by
 * section into newly created objects. Convert is the single entry point. It hands the header,
 * master files, general ledger entries and source documents to separate helpers, and those call
 * smaller helpers for lines, taxes, addresses and references. Every helper returns null for null
 * input, so a missing section stays missing instead of failing. Enum values cross over by their
 * member name text, and some single old values are wrapped into one-element arrays where the new
 * model holds a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDETO.SAFTAnalyserLite.Model;

namespace IXDETO.SAFTAnalyserLite.SAFT
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is kept between conversions.
    /// </summary>
    class ConvertV1ToV3
    {
        /// <summary>
        /// Returns null when no old file is given. Otherwise each of the four top-level sections is
        /// converted on its own, and a section missing in the old file is null in the new one.
        /// </summary>
        internal static AuditFile Convert(IXDETO.SAFTAnalyserLite.Model.V1.AuditFile oldFileVersion)
        {
            if (oldFileVersion == null) return null;
            
            return new AuditFile
            {
                Header = GetHeader(oldFileVersion.Header),
                MasterFiles = GetMastesFiles(oldFileVersion.MasterFiles),
                GeneralLedgerEntries = GetGeneralLedgerEntries(oldFileVersion.GeneralLedgerEntries),
                SourceDocuments = GetSourceDocuments(oldFileVersion.SourceDocuments)
            };                        
        }

        /// <summary>
        /// Only the sales invoices are carried over; this method fills no other kind of source
        /// document.
        /// </summary>
        private static SourceDocuments GetSourceDocuments(IXDETO.SAFTAnalyserLite.Model.V1.SourceDocuments sourceDocumentsOld)
        {
            if (sourceDocumentsOld == null) return null;
            
            return new SourceDocuments
            {
                SalesInvoices = GetSalesInvoices(sourceDocumentsOld.SalesInvoices)                
            };
        }

        /// <summary>
        /// Copies the section's entry count and credit and debit totals unchanged and converts the
        /// invoice array. The totals are not recomputed from the invoices, so they keep whatever
        /// the old file stated.
        /// </summary>
        private static SourceDocumentsSalesInvoices GetSalesInvoices(IXDETO.SAFTAnalyserLite.Model.V1.SourceDocumentsSalesInvoices sourceDocumentsSalesInvoicesOld)
        {
            if (sourceDocumentsSalesInvoicesOld == null) return null;
            
            return new SourceDocumentsSalesInvoices
            {
                NumberOfEntries = sourceDocumentsSalesInvoicesOld.NumberOfEntries,
                TotalCredit = sourceDocumentsSalesInvoicesOld.TotalCredit,
                TotalDebit = sourceDocumentsSalesInvoicesOld.TotalDebit,
                Invoice = GetInvoices(sourceDocumentsSalesInvoicesOld.Invoice)
            };
        }

        private static SourceDocumentsSalesInvoicesInvoice[] GetInvoices(IXDETO.SAFTAnalyserLite.Model.V1.SourceDocumentsSalesInvoicesInvoice[] invoicesOld)
        {
            // Null input gives null, while an empty array gives an empty array. The output keeps
            // the order and count of the input invoices.
            if (invoicesOld == null) return null;
            var list = new List<SourceDocumentsSalesInvoicesInvoice>();
            SourceDocumentsSalesInvoicesInvoice invoice;
            foreach (var invoiceOld in invoicesOld)
            {
                // A new invoice object is created on every pass, so no converted invoice shares an
                // object with another.
                invoice = new SourceDocumentsSalesInvoicesInvoice();
                invoice.CustomerID = invoiceOld.CustomerID;
                // The new model nests the status inside a DocumentStatus object. Only
                // InvoiceStatus is filled here; other status fields keep their defaults.
                invoice.DocumentStatus = new SourceDocumentsSalesInvoicesInvoiceDocumentStatus();
                // The old enum value is turned into its member name and parsed as the new
                // InvoiceStatus, so the mapping relies on both enums sharing member names.
                invoice.DocumentStatus.InvoiceStatus = EnumParser.Parse<InvoiceStatus>(invoiceOld.InvoiceStatus.ToString());
                invoice.DocumentTotals = GetInvoiceTotals(invoiceOld.DocumentTotals);
                invoice.Hash = invoiceOld.Hash;
                invoice.HashControl = invoiceOld.HashControl;
                invoice.InvoiceDate = invoiceOld.InvoiceDate;
                invoice.InvoiceNo = invoiceOld.InvoiceNo;
                invoice.InvoiceType = EnumParser.Parse<InvoiceType>(invoiceOld.InvoiceType.ToString());
                invoice.Line = GetInvoiceLines(invoiceOld.Line);
                invoice.Period = invoiceOld.Period;
                // The self-billing flag sits directly on the old invoice but inside SpecialRegimes
                // in the new model. That container is therefore always created, even when the flag
                // holds its default value.
                invoice.SpecialRegimes = new SpecialRegimes();
                invoice.SpecialRegimes.SelfBillingIndicator = invoiceOld.SelfBillingIndicator;
                // ShipFrom and ShipTo go through the same helper, and either may come back null on
                // its own.
                invoice.ShipFrom = GetInvoiceShip(invoiceOld.ShipFrom);
                invoice.ShipTo = GetInvoiceShip(invoiceOld.ShipTo);
                invoice.SystemEntryDate = invoiceOld.SystemEntryDate;
                invoice.TransactionID = invoiceOld.TransactionID;

                list.Add(invoice);
            }
            // The list only gathers the converted invoices; the new model's property is
            // array-typed, so it is turned into an array at the end.
            return list.ToArray();
        }

        private static ShippingPointStructure GetInvoiceShip(IXDETO.SAFTAnalyserLite.Model.V1.ShippingPointStructure shippingPointOld)
        {
            // A missing shipping point stays null rather than becoming an empty structure.
            if (shippingPointOld == null) return null;
            
            var ret = new ShippingPointStructure();
           
            ret.DeliveryDate = shippingPointOld.DeliveryDate;
            ret.DeliveryDateSpecified = shippingPointOld.DeliveryDateSpecified;
            // The new model holds a list of delivery IDs, so the single old ID is wrapped in a
            // one-element array. When the old ID is null, the result is an array holding one null,
            // not a null array.
            ret.DeliveryID = new string[] { shippingPointOld.DeliveryID };
            // The address is copied field by field only when present; otherwise Address is left
            // null.
            if (shippingPointOld.Address != null)
            {
                ret.Address = new AddressStructure();
                ret.Address.AddressDetail = shippingPointOld.Address.AddressDetail;
                ret.Address.BuildingNumber = shippingPointOld.Address.BuildingNumber;
                ret.Address.City = shippingPointOld.Address.City;
                ret.Address.Country = shippingPointOld.Address.Country;
                ret.Address.PostalCode = shippingPointOld.Address.PostalCode;
                ret.Address.Region = shippingPointOld.Address.Region;
                ret.Address.StreetName = shippingPointOld.Address.StreetName;
            }                
            return ret;
        }

        private static SourceDocumentsSalesInvoicesInvoiceLine[] GetInvoiceLines(IXDETO.SAFTAnalyserLite.Model.V1.SourceDocumentsSalesInvoicesInvoiceLine[] invoiceLinesOld)
        {
            // Follows the same rules as the invoice conversion: null stays null, and order and
            // count are kept.
            if (invoiceLinesOld == null) return null;
            var lines = new List<SourceDocumentsSalesInvoicesInvoiceLine>();
            SourceDocumentsSalesInvoicesInvoiceLine line;
            foreach (var lineOld in invoiceLinesOld)
            {
                line = new SourceDocumentsSalesInvoicesInvoiceLine();
                line.Description = lineOld.Description;
                // Item and ItemElementName are copied together. The element-name enum is
                // translated by member name, so it still names the same kind of element that Item
                // holds.
                line.Item = lineOld.Item;
                line.ItemElementName = EnumParser.Parse<ItemChoiceType5>(lineOld.ItemElementName.ToString());
                line.LineNumber = lineOld.LineNumber;
                // Order references and credit-note references each use their own helper, and both
                // return null for missing input.
                line.OrderReferences = GetOrderReferences(lineOld.OrderReferences);
                line.ProductCode = lineOld.ProductCode;
                line.ProductDescription = lineOld.ProductDescription;
                line.Quantity = lineOld.Quantity;
                line.References = GetLineReferences(lineOld.References);
                // The Specified flag is copied alongside its value because it records whether
                // SettlementAmount was present; dropping it would lose that distinction when the
                // model is serialized.
                line.SettlementAmount = lineOld.SettlementAmount;
                line.SettlementAmountSpecified = lineOld.SettlementAmountSpecified;
                line.Tax = GetLineTax(lineOld.Tax);
                line.TaxExemptionReason = lineOld.TaxExemptionReason;
                line.TaxPointDate = lineOld.TaxPointDate;
                line.UnitOfMeasure = lineOld.UnitOfMeasure;
                line.UnitPrice = lineOld.UnitPrice;
                lines.Add(line);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Copies a line's tax. TaxType and the choice-name enum are translated by member name,
        /// while the Item value is passed through as is.
        /// </summary>
        private static Tax GetLineTax(IXDETO.SAFTAnalyserLite.Model.V1.Tax taxOld)
        {
            if (taxOld == null) return null;
            
            return new Tax
            {
                Item = taxOld.Item,
                ItemElementName = EnumParser.Parse<ItemChoiceType1>(taxOld.ItemElementName.ToString()),
                TaxCode = taxOld.TaxCode,
                TaxCountryRegion = taxOld.TaxCountryRegion,
                TaxType = EnumParser.Parse<TaxType>(taxOld.TaxType.ToString())
            };
        }

        private static References[] GetLineReferences(IXDETO.SAFTAnalyserLite.Model.V1.References referencesOld)
        {
            // The old model holds one References object with at most one credit note, while the
            // new one holds an array. Without a credit note the result is null; otherwise it is a
            // one-element array. For example, an old line whose credit note has a reason and a
            // reference becomes an array of length 1 carrying both.
            if (referencesOld == null || referencesOld.CreditNote == null) return null;
            var ret = new List<References>();
            var reference = new References();
            reference.Reason = referencesOld.CreditNote.Reason;
            reference.Reference = referencesOld.CreditNote.Reference;
            ret.Add(reference);
            return ret.ToArray();        
        }

        private static OrderReferences[] GetOrderReferences(IXDETO.SAFTAnalyserLite.Model.V1.OrderReferences[] orderReferencesOld)
        {
            // Each old order reference becomes one new entry, in the same order.
            // OrderDateSpecified is copied so that a missing date stays marked as missing.
            if (orderReferencesOld == null) return null;
            var ret = new List<OrderReferences>();
            OrderReferences orderReference;
            foreach (var orderReferenceOld in orderReferencesOld)
            {
                orderReference = new OrderReferences();
                orderReference.OrderDate = orderReferenceOld.OrderDate;
                orderReference.OrderDateSpecified = orderReferenceOld.OrderDateSpecified;
                orderReference.OriginatingON = orderReferenceOld.OriginatingON;
                ret.Add(orderReference);
            }
            return ret.ToArray();
        }

        private static SourceDocumentsSalesInvoicesInvoiceDocumentTotals GetInvoiceTotals(IXDETO.SAFTAnalyserLite.Model.V1.SourceDocumentsSalesInvoicesInvoiceDocumentTotals documentTotalsOld)
        {
            if (documentTotalsOld == null) return null;
            
            var totals = new SourceDocumentsSalesInvoicesInvoiceDocumentTotals();
            // Currency is optional. When it is present, the old Item value becomes CurrencyAmount
            // in the new model.
            if (documentTotalsOld.Currency != null)
            {
                totals.Currency = new Currency();
                totals.Currency.CurrencyCode = documentTotalsOld.Currency.CurrencyCode;
                totals.Currency.CurrencyAmount = documentTotalsOld.Currency.Item;
            }
            // Gross, net and tax payable totals are copied as stated, without being checked
            // against the invoice lines.
            totals.GrossTotal = documentTotalsOld.GrossTotal;
            totals.NetTotal = documentTotalsOld.NetTotal;
            // The old totals carry at most one settlement, which becomes a one-element array
            // because the new model allows several. With none, Settlement stays null.
            if (documentTotalsOld.Settlement != null)
            {
                totals.Settlement = new Settlement[] {new Settlement{
                    SettlementAmount = documentTotalsOld.Settlement.SettlementAmount,
                    SettlementAmountSpecified = documentTotalsOld.Settlement.SettlementAmountSpecified,
                    SettlementDate = documentTotalsOld.Settlement.SettlementDate,
                    SettlementDateSpecified = documentTotalsOld.Settlement.SettlementDateSpecified,
                    SettlementDiscount = documentTotalsOld.Settlement.SettlementDiscount}};
            }
            totals.TaxPayable = documentTotalsOld.TaxPayable;
            return totals;
        }

        private static GeneralLedgerEntries GetGeneralLedgerEntries(IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedgerEntries generalLedgerEntriesOld)
        {
            // As with the sales invoice section, the control figures are copied as stated in the
            // old file, and only the journals are converted.
            if (generalLedgerEntriesOld == null) return null;
            
            return new GeneralLedgerEntries
            {
                NumberOfEntries = generalLedgerEntriesOld.NumberOfEntries,
                TotalCredit = generalLedgerEntriesOld.TotalCredit,
                TotalDebit = generalLedgerEntriesOld.TotalDebit,
                Journal = GetJornal(generalLedgerEntriesOld.Journal)
            };
        }

        private static GeneralLedgerEntriesJournal[] GetJornal(IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedgerEntriesJournal[] generalLedgerEntriesJournalOld)
        {
            // Journals, their transactions and the transaction lines form three nested loops
            // across this method and the next two. Each level keeps the order and count of its
            // input.
            if (generalLedgerEntriesJournalOld == null) return null;
            var journals = new List<GeneralLedgerEntriesJournal>();
            GeneralLedgerEntriesJournal journal;
            foreach (var journalOld in generalLedgerEntriesJournalOld)
            {
                journal = new GeneralLedgerEntriesJournal();
                journal.Description = journalOld.Description;
                journal.JournalID = journalOld.JournalID;
                journal.Transaction = GetTransaction(journalOld.Transaction);
                journals.Add(journal);
            }
            return journals.ToArray();
        }

        private static GeneralLedgerEntriesJournalTransaction[] GetTransaction(IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedgerEntriesJournalTransaction[] generalLedgerEntriesJournalTransactionOld)
        {
            if (generalLedgerEntriesJournalTransactionOld == null) return null;
            var transactions = new List<GeneralLedgerEntriesJournalTransaction>();
            GeneralLedgerEntriesJournalTransaction transaction;
            foreach (var transactionOld in generalLedgerEntriesJournalTransactionOld)
            {
                transaction = new GeneralLedgerEntriesJournalTransaction();
                transaction.Description = transactionOld.Description;
                transaction.DocArchivalNumber = transactionOld.DocArchivalNumber;
                transaction.GLPostingDate = transactionOld.GLPostingDate;
                transaction.Line = GetJornalTransactionLine(transactionOld.Line);
                transaction.Period = transactionOld.Period;
                transaction.SourceID = transactionOld.SourceID;
                transaction.TransactionDate = transactionOld.TransactionDate;
                transaction.TransactionID = transactionOld.TransactionID;
                // The transaction type is translated by member name, like the other enums in this
                // conversion.
                transaction.TransactionType = EnumParser.Parse<TransactionType>(transactionOld.TransactionType.ToString());
                transactions.Add(transaction);
            }
            return transactions.ToArray();
        }

        private static GeneralLedgerEntriesJournalTransactionLine[] GetJornalTransactionLine(IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedgerEntriesJournalTransactionLine[] entriesJournalTransactionLinesOld)
        {
            if (entriesJournalTransactionLinesOld == null) return null;
            var lines = new List<GeneralLedgerEntriesJournalTransactionLine>();
            GeneralLedgerEntriesJournalTransactionLine line;
            foreach (var lineOld in entriesJournalTransactionLinesOld)
            {
                line = new GeneralLedgerEntriesJournalTransactionLine();
                line.AccountID = lineOld.AccountID;
                line.Description = lineOld.Description;
                line.Item = lineOld.Item;
                // The choice-name enum is converted by member name so it keeps matching the Item
                // value copied just before it.
                line.ItemElementName = EnumParser.Parse<ItemChoiceType4>(lineOld.ItemElementName.ToString());
                line.RecordID = lineOld.RecordID;
                line.SourceDocumentID = lineOld.SourceDocumentID;
                line.SystemEntryDate = lineOld.SystemEntryDate;
                lines.Add(line);
            }
            return lines.ToArray();
        }

        private static Header GetHeader(IXDETO.SAFTAnalyserLite.Model.V1.Header oldHeader)
        {
            // A missing header stays null; none of the other sections read from it.
            if (oldHeader == null) return null;
            
            var ret = new Header();
            ret.AuditFileVersion = oldHeader.AuditFileVersion;
            ret.BusinessName = oldHeader.BusinessName;
            // The company address uses the PT address structure in the new model and is only built
            // when the old one exists.
            if (oldHeader.CompanyAddress != null)
            {
                ret.CompanyAddress = new AddressStructurePT();
                ret.CompanyAddress.AddressDetail = oldHeader.CompanyAddress.AddressDetail;
                ret.CompanyAddress.BuildingNumber = oldHeader.CompanyAddress.BuildingNumber;
                ret.CompanyAddress.City = oldHeader.CompanyAddress.City;
                // The old Country value is turned into its text form because the new address
                // stores it as a string.
                ret.CompanyAddress.Country = oldHeader.CompanyAddress.Country.ToString();
                ret.CompanyAddress.PostalCode = oldHeader.CompanyAddress.PostalCode;
                ret.CompanyAddress.Region = oldHeader.CompanyAddress.Region;
                ret.CompanyAddress.StreetName = oldHeader.CompanyAddress.StreetName;
            }
            ret.CompanyID = oldHeader.CompanyID;
            ret.CompanyName = oldHeader.CompanyName;
            ret.CurrencyCode = oldHeader.CurrencyCode;
            ret.DateCreated = oldHeader.DateCreated;
            ret.Email = oldHeader.Email;
            ret.EndDate = oldHeader.EndDate;
            ret.Fax = oldHeader.Fax;
            ret.FiscalYear = oldHeader.FiscalYear;
            ret.HeaderComment = oldHeader.HeaderComment;
            ret.ProductCompanyTaxID = oldHeader.ProductCompanyTaxID;
            ret.ProductID = oldHeader.ProductID;
            ret.ProductVersion = oldHeader.ProductVersion;
            ret.SoftwareCertificateNumber = oldHeader.SoftwareCertificateNumber;
            ret.StartDate = oldHeader.StartDate;
            
            // Enum.TryParse ignores case here, and its success result is not checked. If the old
            // name has no match in the new TaxAccountingBasis, the out variable holds the enum's
            // default zero value, and that is what the header receives.
            TaxAccountingBasis taxAccountingBasis;
            Enum.TryParse(oldHeader.TaxAccountingBasis.ToString(), true, out taxAccountingBasis);
            ret.TaxAccountingBasis = taxAccountingBasis;

            ret.TaxEntity = oldHeader.TaxEntity;
            ret.TaxRegistrationNumber = oldHeader.TaxRegistrationNumber;            
            ret.Telephone = oldHeader.Telephone;
            ret.Website = oldHeader.Website;
            
            return ret;
        }

        /// <summary>
        /// The old master files arrive as one mixed object array. OfType splits it by element type,
        /// so each list gets only the objects of its kind, in their original order.
        /// </summary>
        private static AuditFileMasterFiles GetMastesFiles(object[] masterFilesOld)
        {
            if (masterFilesOld == null) return null;
            
            // Element types not listed here are dropped. A type that does not occur yields an
            // empty sequence from OfType, which the helpers turn into an empty array rather than
            // null.
            return new AuditFileMasterFiles
            {
                Customer = GetCustomers(masterFilesOld.OfType<IXDETO.SAFTAnalyserLite.Model.V1.Customer>()),
                Product = GetProducts(masterFilesOld.OfType<IXDETO.SAFTAnalyserLite.Model.V1.Product>()),
                TaxTable = GetTaxTable(masterFilesOld.OfType<IXDETO.SAFTAnalyserLite.Model.V1.TaxTable>()),
                Supplier = GetSupplier(masterFilesOld.OfType<IXDETO.SAFTAnalyserLite.Model.V1.Supplier>()),
                GeneralLedger = GetGeneralLedger(masterFilesOld.OfType<IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedger>())
            };
        }

        private static GeneralLedger[] GetGeneralLedger(IEnumerable<IXDETO.SAFTAnalyserLite.Model.V1.GeneralLedger> generalLedgers)
        {
            // Copies each ledger account's ID, description and opening debit and credit balances,
            // in input order.
            if (generalLedgers == null) return null;
            var ret = new List<GeneralLedger>();
            GeneralLedger generalLedger;
            foreach (var generalLedgerOld in generalLedgers)
            {
                generalLedger = new GeneralLedger();                
                generalLedger.AccountDescription = generalLedgerOld.AccountDescription;                
                generalLedger.AccountID = generalLedgerOld.AccountID;
                generalLedger.OpeningCreditBalance= generalLedgerOld.OpeningCreditBalance;
                generalLedger.OpeningDebitBalance = generalLedgerOld.OpeningDebitBalance;
                ret.Add(generalLedger);
            }
            return ret.ToArray();
        }

        private static Supplier[] GetSupplier(IEnumerable<IXDETO.SAFTAnalyserLite.Model.V1.Supplier> suppliersOld)
        {
            if (suppliersOld == null) return null;
            var newList = new List<IXDETO.SAFTAnalyserLite.Model.Supplier>();
            IXDETO.SAFTAnalyserLite.Model.Supplier supplier;
            foreach (var supplierOld in suppliersOld)
            {
                supplier = new IXDETO.SAFTAnalyserLite.Model.Supplier();
                supplier.AccountID = supplierOld.AccountID;
                // Billing and ship-from addresses are both optional, and each is built only when
                // the old one exists.
                if (supplierOld.BillingAddress != null)
                {
                    supplier.BillingAddress = new SupplierAddressStructure();
                    supplier.BillingAddress.AddressDetail = supplierOld.BillingAddress.AddressDetail;
                    supplier.BillingAddress.BuildingNumber = supplierOld.BillingAddress.BuildingNumber;
                    supplier.BillingAddress.City = supplierOld.BillingAddress.City;
                    supplier.BillingAddress.Country = supplierOld.BillingAddress.Country;
                    supplier.BillingAddress.PostalCode = supplierOld.BillingAddress.PostalCode;
                    supplier.BillingAddress.Region = supplierOld.BillingAddress.Region;
                    supplier.BillingAddress.StreetName = supplierOld.BillingAddress.StreetName;
                }
                supplier.CompanyName = supplierOld.CompanyName;
                supplier.Contact = supplierOld.Contact;
                supplier.Email = supplierOld.Email;
                supplier.Fax = supplierOld.Fax;
                supplier.SelfBillingIndicator = supplierOld.SelfBillingIndicator;
                if (supplierOld.ShipFromAddress != null)
                {
                    // The single old ship-from address becomes a one-element array because the new
                    // supplier holds a list of them.
                    supplier.ShipFromAddress = new SupplierAddressStructure[]{new SupplierAddressStructure{
                        AddressDetail = supplierOld.ShipFromAddress.AddressDetail,
                        BuildingNumber = supplierOld.ShipFromAddress.BuildingNumber,
                        City = supplierOld.ShipFromAddress.City,
                        Country = supplierOld.ShipFromAddress.Country,
                        PostalCode = supplierOld.ShipFromAddress.PostalCode,
                        Region = supplierOld.ShipFromAddress.Region,
                        StreetName = supplierOld.ShipFromAddress.StreetName}};
                }                
                supplier.SupplierID = supplierOld.SupplierID;
                supplier.SupplierTaxID = supplierOld.SupplierTaxID;                
                supplier.Telephone = supplierOld.Telephone;
                supplier.Website = supplierOld.Website;
                newList.Add(supplier);
            }
            return newList.ToArray();
        }

        private static TaxTableEntry[] GetTaxTable(IEnumerable<IXDETO.SAFTAnalyserLite.Model.V1.TaxTable> taxesOld)
        {
            if (taxesOld == null) return null;
            
            var ret = new List<TaxTableEntry>();            
            
            // An empty sequence gives an empty array, not null.
            if (taxesOld.Count() > 0)
            {
                TaxTableEntry taxTableEntry;
                // Only the entries of the first tax table are converted; entries in any further
                // tax tables are not carried over. For example, two old tables with 3 and 2
                // entries give a result of 3 entries.
                foreach (var entryOld in taxesOld.FirstOrDefault().TaxTableEntry)
                {
                    taxTableEntry = new TaxTableEntry();
                    taxTableEntry.Description = entryOld.Description;
                    taxTableEntry.Item = entryOld.Item;
                    // The choice-name enum and, below, TaxType are translated by member name. The
                    // expiration date keeps its Specified flag, so a missing date stays missing.
                    taxTableEntry.ItemElementName = EnumParser.Parse<ItemChoiceType2>(entryOld.ItemElementName.ToString());
                    taxTableEntry.TaxCode = entryOld.TaxCode;
                    taxTableEntry.TaxCountryRegion = entryOld.TaxCountryRegion;
                    taxTableEntry.TaxExpirationDate = entryOld.TaxExpirationDate;
                    taxTableEntry.TaxExpirationDateSpecified = entryOld.TaxExpirationDateSpecified;
                    taxTableEntry.TaxType = EnumParser.Parse<TaxType>(entryOld.TaxType.ToString());
                    ret.Add(taxTableEntry);
                }
            }
            return ret.ToArray();
        }

        private static Product[] GetProducts(IEnumerable<IXDETO.SAFTAnalyserLite.Model.V1.Product> productsOld)
        {
            if (productsOld == null) return null;
            
            var ret = new List<Product>();
            Product product;
            foreach (var productOld in productsOld)
            {
                product = new Product();
                product.ProductCode = productOld.ProductCode;
                product.ProductDescription = productOld.ProductDescription;
                product.ProductGroup = productOld.ProductGroup;
                product.ProductNumberCode = productOld.ProductNumberCode;
                // ProductType is translated by member name; the other product fields are copied as
                // they are.
                product.ProductType = EnumParser.Parse<ProductType>(productOld.ProductType.ToString());
                ret.Add(product);
            }
            return ret.ToArray();
        }

        private static Customer[] GetCustomers(IEnumerable<IXDETO.SAFTAnalyserLite.Model.V1.Customer> customersOld)
        {
            if (customersOld == null) return null;
            
            var list = new List<Customer>();
            Customer customer = null;
            foreach (var customerOld in customersOld)
            {
                customer = new Customer();
                customer.AccountID = customerOld.AccountID;
                // The billing address is built only when present. The ship-to address below is
                // wrapped into a one-element array because the new customer holds a list of them.
                if (customerOld.BillingAddress != null)
                {
                    customer.BillingAddress = new AddressStructure();
                    customer.BillingAddress.AddressDetail = customerOld.BillingAddress.AddressDetail;
                    customer.BillingAddress.BuildingNumber = customerOld.BillingAddress.BuildingNumber;
                    customer.BillingAddress.City = customerOld.BillingAddress.City;
                    customer.BillingAddress.Country = customerOld.BillingAddress.Country;
                    customer.BillingAddress.PostalCode = customerOld.BillingAddress.PostalCode;
                    customer.BillingAddress.Region = customerOld.BillingAddress.Region;
                    customer.BillingAddress.StreetName = customerOld.BillingAddress.StreetName;
                }
                customer.CompanyName = customerOld.CompanyName;
                customer.Contact = customerOld.Contact;
                customer.CustomerID = customerOld.CustomerID;
                customer.CustomerTaxID = customerOld.CustomerTaxID;
                customer.Email = customerOld.Email;
                customer.Fax = customerOld.Fax;
                customer.SelfBillingIndicator = customerOld.SelfBillingIndicator;
                if (customerOld.ShipToAddress != null)
                {
                    customer.ShipToAddress = new AddressStructure[]{new AddressStructure{
                        AddressDetail = customerOld.ShipToAddress.AddressDetail,
                        BuildingNumber = customerOld.ShipToAddress.BuildingNumber,
                        City = customerOld.ShipToAddress.City,
                        Country = customerOld.ShipToAddress.Country,
                        PostalCode = customerOld.ShipToAddress.PostalCode,
                        Region = customerOld.ShipToAddress.Region,
                        StreetName = customerOld.ShipToAddress.StreetName}};
                }
                customer.Telephone = customerOld.Telephone;
                customer.Website = customerOld.Website;
                list.Add(customer);
            }
            return list.ToArray();
        }
    }
}
