/*
 * Converts an audit file held in the V2 model classes into a newly built object graph of the newer
 * model classes. Convert is the only entry point. It fans out into the header, master files,
 * general ledger entries and source documents, and each of these recurses through per-collection
 * helpers down to addresses, currencies, taxes and references. Scalar fields are assigned across
 * one at a time. Enum fields are moved by name: the old value is turned into a string and parsed
 * into the new enum type, with EnumParser.Parse in most places and Enum.TryParse for the header.
 * The class has no fields, so conversions share no state through it. Missing sections come back as
 * null, but some helpers turn null or empty input into an empty array or a default-valued object
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXDETO.SAFTAnalyserLite.SAFT
{
    /// <summary>
    /// Static helpers only; each method builds new target objects from its argument and returns
    /// them, so the V2 graph passed in is only read.
    /// </summary>
    class ConvertV2ToV3
    {
        /// <summary>
        /// Builds the four top-level sections independently of one another, so a null section in
        /// the old file leaves only the matching new section null while the other three are still
        /// converted.
        /// </summary>
        internal static IXDETO.SAFTAnalyserLite.Model.AuditFile Convert(IXDETO.SAFTAnalyserLite.Model.V2.AuditFile oldFileVersion)
        {
            // A null input gives null rather than an empty AuditFile, so callers must check the
            // result before reading Header or any other section.
            if (oldFileVersion == null)
                return null;

            return new IXDETO.SAFTAnalyserLite.Model.AuditFile
            {
                Header = GetHeader(oldFileVersion.Header),
                MasterFiles = GetMastesFiles(oldFileVersion.MasterFiles),
                GeneralLedgerEntries = GetGeneralLedgerEntries(oldFileVersion.GeneralLedgerEntries),
                SourceDocuments = GetSourceDocuments(oldFileVersion.SourceDocuments)
            };
        }

        /// <summary>
        /// Each of the three sub-sections goes through its own null-guarded helper, so for example
        /// a file with sales invoices but no working documents yields a SourceDocuments whose
        /// WorkingDocuments is null.
        /// </summary>
        private static Model.SourceDocuments GetSourceDocuments(Model.V2.SourceDocuments sourceDocumentsOld)
        {
            if (sourceDocumentsOld == null)
                return null;

            return new Model.SourceDocuments
            {
                SalesInvoices = GetSalesInvoices(sourceDocumentsOld.SalesInvoices),
                MovementOfGoods = GetMovementOfGoods(sourceDocumentsOld.MovementOfGoods),
                WorkingDocuments = GetWorkingDocuments(sourceDocumentsOld.WorkingDocuments)
            };
        }

        /// <summary>
        /// The entry count and credit and debit totals are copied exactly as the old file states
        /// them; they are not recomputed from the converted work documents, so they match those
        /// documents only as far as the source did.
        /// </summary>
        private static Model.SourceDocumentsWorkingDocuments GetWorkingDocuments(Model.V2.SourceDocumentsWorkingDocuments workingDocumentsOld)
        {
            if (workingDocumentsOld == null)
                return null;
            return new Model.SourceDocumentsWorkingDocuments
            {
                NumberOfEntries = workingDocumentsOld.NumberOfEntries,
                TotalCredit = workingDocumentsOld.TotalCredit,
                TotalDebit = workingDocumentsOld.TotalDebit,
                WorkDocument = GetWorkDocument(workingDocumentsOld.WorkDocument)
            };
        }

        /// <summary>
        /// Returns one new work document per old one, in the same order, so two old documents give
        /// a two-element array.
        /// </summary>
        private static Model.SourceDocumentsWorkingDocumentsWorkDocument[] GetWorkDocument(Model.V2.SourceDocumentsWorkingDocumentsWorkDocument[] workDocumentOld)
        {
            // Both a null array and a zero-length array give null here, whereas
            // GetWorkingDocumentLines turns the same inputs into an empty array; callers reading
            // WorkDocument must handle null.
            if (workDocumentOld == null || workDocumentOld.Length == 0)
                return null;

            List<Model.SourceDocumentsWorkingDocumentsWorkDocument> result = new List<Model.SourceDocumentsWorkingDocumentsWorkDocument>();
            // The variable is reused, but a fresh object is created on every pass, so the entries
            // added to the list are distinct objects.
            Model.SourceDocumentsWorkingDocumentsWorkDocument aux;

            foreach (Model.V2.SourceDocumentsWorkingDocumentsWorkDocument item in workDocumentOld)
            {
                aux = new Model.SourceDocumentsWorkingDocumentsWorkDocument();
                aux.CustomerID = item.CustomerID;
                aux.DocumentNumber = item.DocumentNumber;
                // Status and totals are each delegated to helpers that return null when the old
                // part is null, so a document without them keeps those properties null.
                aux.DocumentStatus = GetWorkingDocumentWorkStatus(item.DocumentStatus);
                aux.DocumentTotals = GetWorkingDocumentDocumentTotals(item.DocumentTotals);
                aux.EACCode = item.EACCode;
                aux.Hash = item.Hash;
                aux.HashControl = item.HashControl;
                aux.Line = GetWorkingDocumentLines(item.Line);
                aux.Period = item.Period;
                aux.SourceID = item.SourceID;
                aux.SystemEntryDate = item.SystemEntryDate;
                aux.WorkDate = item.WorkDate;
                // Moves WorkType by name: the old enum value's name is handed to EnumParser for
                // the new WorkType type, so the conversion depends on the two enums sharing member
                // names; what happens when a name is missing is decided inside EnumParser.
                aux.WorkType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.WorkType>(item.WorkType.ToString());
                result.Add(aux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Converts the lines of one work document, keeping their order and line numbers as given.
        /// </summary>
        private static Model.SourceDocumentsWorkingDocumentsWorkDocumentLine[] GetWorkingDocumentLines(Model.V2.SourceDocumentsWorkingDocumentsWorkDocumentLine[] linesOld)
        {
            // The list is created before the check, so a null or empty input yields an empty array
            // rather than null.
            List<Model.SourceDocumentsWorkingDocumentsWorkDocumentLine> result = new List<Model.SourceDocumentsWorkingDocumentsWorkDocumentLine>();
            if (linesOld != null && linesOld.Length > 0)
            {
                Model.SourceDocumentsWorkingDocumentsWorkDocumentLine aux;
                foreach (Model.V2.SourceDocumentsWorkingDocumentsWorkDocumentLine item in linesOld)
                {
                    aux = new Model.SourceDocumentsWorkingDocumentsWorkDocumentLine();
                    aux.Description = item.Description;
                    aux.Item = item.Item;
                    // Item is copied as it stands and its companion ItemElementName is moved by
                    // name into ItemChoiceType8; the two are converted together so that the pair
                    // stays consistent on the new side.
                    aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType8>(item.ItemElementName.ToString());
                    aux.LineNumber = item.LineNumber;
                    aux.OrderReferences = GetOrderReferences(item.OrderReferences);
                    aux.ProductCode = item.ProductCode;
                    aux.ProductDescription = item.ProductDescription;
                    aux.Quantity = item.Quantity;
                    aux.SettlementAmount = item.SettlementAmount;
                    // The Specified flag is copied with the amount, so an amount absent in the old
                    // line stays flagged as absent instead of appearing as a real zero.
                    aux.SettlementAmountSpecified = item.SettlementAmountSpecified;
                    // GetTax never returns null, so every converted line has a Tax object even
                    // when the old line had none.
                    aux.Tax = GetTax(item.Tax);
                    aux.TaxExemptionReason = item.TaxExemptionReason;
                    aux.TaxPointDate = item.TaxPointDate;
                    aux.UnitOfMeasure = item.UnitOfMeasure;
                    aux.UnitPrice = item.UnitPrice;
                    result.Add(aux);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// A null totals block gives null; otherwise the currency goes through GetCurrency, which
        /// may itself return null, and the three money totals are copied unchanged.
        /// </summary>
        private static Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals GetWorkingDocumentDocumentTotals(Model.V2.SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals totalsOld)
        {
            Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals result = null;
            if (totalsOld != null)
            {
                result = new Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals();
                result.Currency = GetCurrency(totalsOld.Currency);
                result.GrossTotal = totalsOld.GrossTotal;
                result.NetTotal = totalsOld.NetTotal;
                result.TaxPayable = totalsOld.TaxPayable;
            }
            return result;
        }

        /// <summary>
        /// A null status gives null; otherwise the reason, source and date are copied and the
        /// status code is moved by name into the new WorkStatus enum.
        /// </summary>
        private static Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus GetWorkingDocumentWorkStatus(Model.V2.SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus statusOld)
        {
            Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus result = null;
            if (statusOld != null)
            {
                result = new Model.SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus();
                result.Reason = statusOld.Reason;
                result.SourceID = statusOld.SourceID;
                result.WorkStatus = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.WorkStatus>(statusOld.WorkStatus.ToString());
                result.WorkStatusDate = statusOld.WorkStatusDate;
            }
            return result;
        }

        /// <summary>
        /// The line count and total quantity are copied as stated by the old file, not recomputed
        /// from the converted stock movements.
        /// </summary>
        private static Model.SourceDocumentsMovementOfGoods GetMovementOfGoods(Model.V2.SourceDocumentsMovementOfGoods movementOfGoodsOld)
        {
            if (movementOfGoodsOld == null)
                return null;

            return new Model.SourceDocumentsMovementOfGoods
            {
                NumberOfMovementLines = movementOfGoodsOld.NumberOfMovementLines,
                TotalQuantityIssued = movementOfGoodsOld.TotalQuantityIssued,
                StockMovement = GetStockMovement(movementOfGoodsOld.StockMovement)
            };
        }

        /// <summary>
        /// Converts each stock movement in order, delegating the status, totals, lines and both
        /// shipping points to their own helpers.
        /// </summary>
        private static Model.SourceDocumentsMovementOfGoodsStockMovement[] GetStockMovement(Model.V2.SourceDocumentsMovementOfGoodsStockMovement[] stockMovementOld)
        {
            // Because the list exists before the check, a null or empty input gives an empty array
            // here, not null.
            List<Model.SourceDocumentsMovementOfGoodsStockMovement> stockMovements = new List<Model.SourceDocumentsMovementOfGoodsStockMovement>();
            if (stockMovementOld != null && stockMovementOld.Length > 0)
            {
                Model.SourceDocumentsMovementOfGoodsStockMovement aux;
                foreach (Model.V2.SourceDocumentsMovementOfGoodsStockMovement item in stockMovementOld)
                {
                    aux = new Model.SourceDocumentsMovementOfGoodsStockMovement();
                    aux.ATDocCodeID = item.ATDocCodeID;
                    aux.DocumentNumber = item.DocumentNumber;
                    aux.DocumentStatus = GetMovementOfGoodsStatus(item.DocumentStatus);
                    aux.DocumentTotals = GetMovementOfGoodsTotals(item.DocumentTotals);
                    aux.EACCode = item.EACCode;
                    aux.Hash = item.Hash;
                    aux.HashControl = item.HashControl;
                    aux.Item = item.Item;
                    // Item is copied as it stands and its ItemElementName is moved by name into
                    // ItemChoiceType6, which is a different enum from the one used for lines and
                    // taxes.
                    aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType6>(item.ItemElementName.ToString());
                    // GetMovementOfGoodsLines returns null for a movement with no lines, so Line
                    // can be null on a converted movement.
                    aux.Line = GetMovementOfGoodsLines(item.Line);
                    aux.MovementComments = item.MovementComments;
                    aux.MovementDate = item.MovementDate;
                    aux.MovementEndTime = item.MovementEndTime;
                    // The end time is copied together with its Specified flag, so a movement
                    // without an end time keeps it flagged as absent.
                    aux.MovementEndTimeSpecified = item.MovementEndTimeSpecified;
                    aux.MovementStartTime = item.MovementStartTime;
                    // MovementType is moved by name into the new enum, so each old member name
                    // must exist in the new type for EnumParser to find it.
                    aux.MovementType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.MovementType>(item.MovementType.ToString());
                    aux.Period = item.Period;
                    // ShipFrom and ShipTo are converted separately; either one can be null without
                    // affecting the other.
                    aux.ShipFrom = GetShippingPoint(item.ShipFrom);
                    aux.ShipTo = GetShippingPoint(item.ShipTo);
                    aux.SourceID = item.SourceID;
                    aux.SystemEntryDate = item.SystemEntryDate;
                    aux.TransactionID = item.TransactionID;

                    stockMovements.Add(aux);
                }
            }

            return stockMovements.ToArray();
        }

        /// <summary>
        /// Converts the lines of one stock movement and keeps their order and numbering.
        /// </summary>
        private static Model.SourceDocumentsMovementOfGoodsStockMovementLine[] GetMovementOfGoodsLines(Model.V2.SourceDocumentsMovementOfGoodsStockMovementLine[] linesOld)
        {
            // Length < 1 is the empty case, so both null and an empty array give null here, unlike
            // GetStockMovement, which gives an empty array.
            if (linesOld == null || linesOld.Length < 1)
                return null;

            List<Model.SourceDocumentsMovementOfGoodsStockMovementLine> result = new List<Model.SourceDocumentsMovementOfGoodsStockMovementLine>();
            Model.SourceDocumentsMovementOfGoodsStockMovementLine aux;
            foreach (Model.V2.SourceDocumentsMovementOfGoodsStockMovementLine item in linesOld)
            {
                aux = new Model.SourceDocumentsMovementOfGoodsStockMovementLine();
                aux.Description = item.Description;
                aux.Item = item.Item;
                // ItemElementName for movement lines is moved into ItemChoiceType7, the choice
                // enum for this line type.
                aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType7>(item.ItemElementName.ToString());
                aux.LineNumber = item.LineNumber;
                aux.OrderReferences = GetOrderReferences(item.OrderReferences);
                aux.ProductCode = item.ProductCode;
                aux.ProductDescription = item.ProductDescription;
                aux.Quantity = item.Quantity;
                aux.SettlementAmount = item.SettlementAmount;
                aux.SettlementAmountSpecified = item.SettlementAmountSpecified;
                // Movement lines carry a MovementTax, not the Tax used for invoice and work
                // document lines, so they go through GetMovementTax.
                aux.Tax = GetMovementTax(item.Tax);
                aux.TaxExemptionReason = item.TaxExemptionReason;
                aux.UnitOfMeasure = item.UnitOfMeasure;
                aux.UnitPrice = item.UnitPrice;

                result.Add(aux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Always returns a MovementTax object: a null input yields one whose fields keep their
        /// default values instead of null.
        /// </summary>
        private static Model.MovementTax GetMovementTax(Model.V2.MovementTax taxOld)
        {
            // The result is created before the null check, which is why a missing tax still gives
            // a non-null object.
            Model.MovementTax result = new Model.MovementTax();

            if (taxOld != null)
            {
                result.TaxPercentage = taxOld.TaxPercentage;
                result.TaxCode = taxOld.TaxCode;
                result.TaxCountryRegion = taxOld.TaxCountryRegion;
                // TaxType is moved by name into SAFTPTMovementTaxType, the movement-specific tax
                // type enum.
                result.TaxType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.SAFTPTMovementTaxType>(taxOld.TaxType.ToString());
            }
            return result;
        }

        /// <summary>
        /// A null totals block gives null; otherwise the currency goes through GetCurrency and the
        /// three totals are copied unchanged.
        /// </summary>
        private static Model.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals GetMovementOfGoodsTotals(Model.V2.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals totalsOld)
        {
            if (totalsOld == null)
                return null;

            return new Model.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals
            {
                Currency = GetCurrency(totalsOld.Currency),
                GrossTotal = totalsOld.GrossTotal,
                NetTotal = totalsOld.NetTotal,
                TaxPayable = totalsOld.TaxPayable
            };
        }

        /// <summary>
        /// A null status gives null; otherwise both the movement status and the billing source are
        /// moved by name into their new enums, and the date, reason and source are copied.
        /// </summary>
        private static Model.SourceDocumentsMovementOfGoodsStockMovementDocumentStatus GetMovementOfGoodsStatus(Model.V2.SourceDocumentsMovementOfGoodsStockMovementDocumentStatus statusOld)
        {
            if (statusOld == null)
                return null;

            return new Model.SourceDocumentsMovementOfGoodsStockMovementDocumentStatus
            {
                MovementStatus = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.MovementStatus>(statusOld.MovementStatus.ToString()),
                MovementStatusDate = statusOld.MovementStatusDate,
                Reason = statusOld.Reason,
                SourceBilling = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.SAFTPTSourceBilling>(statusOld.SourceBilling.ToString()),
                SourceID = statusOld.SourceID,
            };
        }

        /// <summary>
        /// Copies the invoice count and totals as the old file states them and converts the
        /// invoices themselves through GetInvoices.
        /// </summary>
        private static Model.SourceDocumentsSalesInvoices GetSalesInvoices(Model.V2.SourceDocumentsSalesInvoices sourceDocumentsSalesInvoicesOld)
        {
            if (sourceDocumentsSalesInvoicesOld == null)
                return null;
            return new Model.SourceDocumentsSalesInvoices
            {
                NumberOfEntries = sourceDocumentsSalesInvoicesOld.NumberOfEntries,
                TotalCredit = sourceDocumentsSalesInvoicesOld.TotalCredit,
                TotalDebit = sourceDocumentsSalesInvoicesOld.TotalDebit,
                Invoice = GetInvoices(sourceDocumentsSalesInvoicesOld.Invoice)
            };
        }

        /// <summary>
        /// Converts each invoice in order, delegating status, totals, lines and shipping points to
        /// their helpers.
        /// </summary>
        private static Model.SourceDocumentsSalesInvoicesInvoice[] GetInvoices(Model.V2.SourceDocumentsSalesInvoicesInvoice[] invoicesOld)
        {
            // Only null returns null; an empty array passes the check and yields an empty array.
            if (invoicesOld == null)
                return null;
            List<Model.SourceDocumentsSalesInvoicesInvoice> results = new List<Model.SourceDocumentsSalesInvoicesInvoice>();
            Model.SourceDocumentsSalesInvoicesInvoice aux;
            foreach (Model.V2.SourceDocumentsSalesInvoicesInvoice item in invoicesOld)
            {
                aux = new Model.SourceDocumentsSalesInvoicesInvoice();
                aux.CustomerID = item.CustomerID;
                aux.SourceID = item.SourceID;
                aux.DocumentStatus = GetInvoiceStatus(item.DocumentStatus);
                aux.DocumentTotals = GetInvoiceTotals(item.DocumentTotals);
                aux.Hash = item.Hash;
                aux.HashControl = item.HashControl;
                aux.InvoiceDate = item.InvoiceDate;
                aux.InvoiceNo = item.InvoiceNo;
                // InvoiceType is moved by name, so each old invoice type name must also be a
                // member of the new InvoiceType enum.
                aux.InvoiceType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.InvoiceType>(item.InvoiceType.ToString());
                aux.Line = GetInvoiceLines(item.Line);
                aux.Period = item.Period;
                // A new SpecialRegimes object is created for every invoice and the old
                // invoice-level SelfBillingIndicator is placed inside it, so converted invoices
                // always have SpecialRegimes set.
                aux.SpecialRegimes = new Model.SpecialRegimes();
                aux.SpecialRegimes.SelfBillingIndicator = item.SelfBillingIndicator;
                aux.ShipFrom = GetShippingPoint(item.ShipFrom);
                aux.ShipTo = GetShippingPoint(item.ShipTo);
                aux.SystemEntryDate = item.SystemEntryDate;
                aux.TransactionID = item.TransactionID;
                results.Add(aux);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Converts invoice lines one for one; a null array gives null and an empty array gives an
        /// empty array.
        /// </summary>
        private static Model.SourceDocumentsSalesInvoicesInvoiceLine[] GetInvoiceLines(Model.V2.SourceDocumentsSalesInvoicesInvoiceLine[] invoiceLinesOld)
        {
            if (invoiceLinesOld == null)
                return null;

            List<Model.SourceDocumentsSalesInvoicesInvoiceLine> results = new List<Model.SourceDocumentsSalesInvoicesInvoiceLine>();
            Model.SourceDocumentsSalesInvoicesInvoiceLine aux;
            foreach (Model.V2.SourceDocumentsSalesInvoicesInvoiceLine item in invoiceLinesOld)
            {
                aux = new Model.SourceDocumentsSalesInvoicesInvoiceLine();
                aux.Description = item.Description;
                aux.Item = item.Item;
                // ItemElementName for invoice lines is moved into ItemChoiceType5, the choice enum
                // for this line type.
                aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType5>(item.ItemElementName.ToString());
                aux.LineNumber = item.LineNumber;
                aux.OrderReferences = GetOrderReferences(item.OrderReferences);
                aux.ProductCode = item.ProductCode;
                aux.ProductDescription = item.ProductDescription;
                aux.Quantity = item.Quantity;
                // GetLineReferences returns null for both null and empty references, so a line
                // without references keeps References null.
                aux.References = GetLineReferences(item.References);
                aux.SettlementAmount = item.SettlementAmount;
                aux.SettlementAmountSpecified = item.SettlementAmountSpecified;
                aux.Tax = GetTax(item.Tax);
                aux.TaxExemptionReason = item.TaxExemptionReason;
                aux.TaxPointDate = item.TaxPointDate;
                aux.UnitOfMeasure = item.UnitOfMeasure;
                aux.UnitPrice = item.UnitPrice;
                results.Add(aux);
            }
            return results.ToArray();
        }

        /// <summary>
        /// A null totals block gives null; otherwise currency, gross, net and tax payable are
        /// carried over and settlements are rebuilt item by item.
        /// </summary>
        private static Model.SourceDocumentsSalesInvoicesInvoiceDocumentTotals GetInvoiceTotals(Model.V2.SourceDocumentsSalesInvoicesInvoiceDocumentTotals documentTotalsOld)
        {
            if (documentTotalsOld == null)
                return null;
            Model.SourceDocumentsSalesInvoicesInvoiceDocumentTotals result = new Model.SourceDocumentsSalesInvoicesInvoiceDocumentTotals();
            result.Currency = GetCurrency(documentTotalsOld.Currency);
            result.GrossTotal = documentTotalsOld.GrossTotal;
            result.NetTotal = documentTotalsOld.NetTotal;
            // Settlement is assigned only when the old block has at least one entry; otherwise it
            // keeps whatever value the new object starts with.
            if (documentTotalsOld.Settlement != null && documentTotalsOld.Settlement.Length > 0)
            {
                List<Model.Settlement> lstsettlements = new List<Model.Settlement>();
                foreach (Model.V2.Settlement item in documentTotalsOld.Settlement)
                {
                    // Each settlement is copied field by field, with the Specified flags for
                    // amount and date kept next to their values, so two old settlements give a
                    // two-element array in the same order.
                    lstsettlements.Add(new Model.Settlement
                    {
                        SettlementAmount = item.SettlementAmount,
                        SettlementAmountSpecified = item.SettlementAmountSpecified,
                        SettlementDate = item.SettlementDate,
                        SettlementDateSpecified = item.SettlementDateSpecified,
                        SettlementDiscount = item.SettlementDiscount
                    });
                }

                result.Settlement = lstsettlements.ToArray();
            }
            result.TaxPayable = documentTotalsOld.TaxPayable;
            return result;
        }

        /// <summary>
        /// A null status gives null; otherwise the invoice status and the billing source are moved
        /// by name into their new enums, and the date, reason and source are copied.
        /// </summary>
        private static Model.SourceDocumentsSalesInvoicesInvoiceDocumentStatus GetInvoiceStatus(Model.V2.SourceDocumentsSalesInvoicesInvoiceDocumentStatus documentStatusOld)
        {
            if (documentStatusOld == null)
                return null;

            return new Model.SourceDocumentsSalesInvoicesInvoiceDocumentStatus
            {
                InvoiceStatus = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.InvoiceStatus>(documentStatusOld.InvoiceStatus.ToString()),
                InvoiceStatusDate = documentStatusOld.InvoiceStatusDate,
                Reason = documentStatusOld.Reason,
                SourceID = documentStatusOld.SourceID,
                SourceBilling = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.SAFTPTSourceBilling>(documentStatusOld.SourceBilling.ToString()),
            };
        }

        /// <summary>
        /// Copies the entry count and credit and debit totals unchanged and converts the journals
        /// through GetJornal.
        /// </summary>
        private static Model.GeneralLedgerEntries GetGeneralLedgerEntries(Model.V2.GeneralLedgerEntries generalLedgerEntriesOld)
        {
            if (generalLedgerEntriesOld == null)
                return null;
            return new Model.GeneralLedgerEntries
            {
                NumberOfEntries = generalLedgerEntriesOld.NumberOfEntries,
                TotalCredit = generalLedgerEntriesOld.TotalCredit,
                TotalDebit = generalLedgerEntriesOld.TotalDebit,
                Journal = GetJornal(generalLedgerEntriesOld.Journal)
            };
        }

        /// <summary>
        /// Converts each journal in order, copying its ID and description and converting its
        /// transactions.
        /// </summary>
        private static Model.GeneralLedgerEntriesJournal[] GetJornal(Model.V2.GeneralLedgerEntriesJournal[] generalLedgerEntriesJournalOld)
        {
            // Only null returns null; an empty journal array yields an empty array.
            if (generalLedgerEntriesJournalOld == null)
                return null;

            List<Model.GeneralLedgerEntriesJournal> results = new List<Model.GeneralLedgerEntriesJournal>();
            Model.GeneralLedgerEntriesJournal aux;
            foreach (Model.V2.GeneralLedgerEntriesJournal item in generalLedgerEntriesJournalOld)
            {
                aux = new Model.GeneralLedgerEntriesJournal();
                aux.Description = item.Description;
                aux.JournalID = item.JournalID;
                aux.Transaction = GetTransaction(item.Transaction);
                results.Add(aux);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Converts the transactions of one journal in order; a null array gives null and an empty
        /// one gives an empty array.
        /// </summary>
        private static Model.GeneralLedgerEntriesJournalTransaction[] GetTransaction(Model.V2.GeneralLedgerEntriesJournalTransaction[] generalLedgerEntriesJournalTransactionOld)
        {
            if (generalLedgerEntriesJournalTransactionOld == null)
                return null;

            List<Model.GeneralLedgerEntriesJournalTransaction> results = new List<Model.GeneralLedgerEntriesJournalTransaction>();
            Model.GeneralLedgerEntriesJournalTransaction aux;
            foreach (Model.V2.GeneralLedgerEntriesJournalTransaction item in generalLedgerEntriesJournalTransactionOld)
            {
                aux = new Model.GeneralLedgerEntriesJournalTransaction();
                aux.Description = item.Description;
                aux.DocArchivalNumber = item.DocArchivalNumber;
                aux.GLPostingDate = item.GLPostingDate;
                aux.Line = GetJornalTransactionLine(item.Line);
                aux.Period = item.Period;
                aux.SourceID = item.SourceID;
                aux.TransactionDate = item.TransactionDate;
                aux.TransactionID = item.TransactionID;
                // TransactionType is moved by name, so each old name must exist in the new
                // TransactionType enum.
                aux.TransactionType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.TransactionType>(item.TransactionType.ToString());
                results.Add(aux);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Converts the lines of one transaction one for one, keeping their order.
        /// </summary>
        private static Model.GeneralLedgerEntriesJournalTransactionLine[] GetJornalTransactionLine(Model.V2.GeneralLedgerEntriesJournalTransactionLine[] entriesJournalTransactionLinesOld)
        {
            if (entriesJournalTransactionLinesOld == null)
                return null;

            List<Model.GeneralLedgerEntriesJournalTransactionLine> results = new List<Model.GeneralLedgerEntriesJournalTransactionLine>();
            Model.GeneralLedgerEntriesJournalTransactionLine aux;
            foreach (Model.V2.GeneralLedgerEntriesJournalTransactionLine item in entriesJournalTransactionLinesOld)
            {
                aux = new Model.GeneralLedgerEntriesJournalTransactionLine();
                aux.AccountID = item.AccountID;
                aux.Description = item.Description;
                aux.Item = item.Item;
                // Item is copied as it stands and its ItemElementName is moved into
                // ItemChoiceType4, the choice enum for ledger lines.
                aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType4>(item.ItemElementName.ToString());
                aux.RecordID = item.RecordID;
                aux.SourceDocumentID = item.SourceDocumentID;
                aux.SystemEntryDate = item.SystemEntryDate;
                results.Add(aux);
            }
            return results.ToArray();
        }

        /// <summary>
        /// Builds the new header by copying each field across; only the company address and the tax
        /// accounting basis need conversion rather than plain assignment.
        /// </summary>
        private static Model.Header GetHeader(Model.V2.Header oldHeader)
        {
            if (oldHeader == null)
                return null;

            Model.Header result = new Model.Header();
            result.AuditFileVersion = oldHeader.AuditFileVersion;
            result.BusinessName = oldHeader.BusinessName;
            // The address is rebuilt only when present, so a header without one keeps
            // CompanyAddress null instead of receiving an empty address.
            if (oldHeader.CompanyAddress != null)
            {
                result.CompanyAddress = new IXDETO.SAFTAnalyserLite.Model.AddressStructurePT();
                result.CompanyAddress.AddressDetail = oldHeader.CompanyAddress.AddressDetail;
                result.CompanyAddress.BuildingNumber = oldHeader.CompanyAddress.BuildingNumber;
                result.CompanyAddress.City = oldHeader.CompanyAddress.City;
                // The old Country value is converted with ToString, which gives its string form
                // for the new Country property.
                result.CompanyAddress.Country = oldHeader.CompanyAddress.Country.ToString();
                result.CompanyAddress.PostalCode = oldHeader.CompanyAddress.PostalCode;
                result.CompanyAddress.Region = oldHeader.CompanyAddress.Region;
                result.CompanyAddress.StreetName = oldHeader.CompanyAddress.StreetName;

            }
            result.CompanyID = oldHeader.CompanyID;
            result.CompanyName = oldHeader.CompanyName;
            result.CurrencyCode = oldHeader.CurrencyCode;
            result.DateCreated = oldHeader.DateCreated;
            result.Email = oldHeader.Email;
            result.EndDate = oldHeader.EndDate;
            result.Fax = oldHeader.Fax;
            result.FiscalYear = oldHeader.FiscalYear;
            result.HeaderComment = oldHeader.HeaderComment;
            result.ProductCompanyTaxID = oldHeader.ProductCompanyTaxID;
            result.ProductID = oldHeader.ProductID;
            result.ProductVersion = oldHeader.ProductVersion;
            result.SoftwareCertificateNumber = oldHeader.SoftwareCertificateNumber;
            result.StartDate = oldHeader.StartDate;
            // Unlike the other enum fields, this one goes through Enum.TryParse with ignoreCase
            // set, so a name that differs only in letter case still matches.
            IXDETO.SAFTAnalyserLite.Model.TaxAccountingBasis enumtaxefective;
            // The Boolean result of TryParse is ignored: if the name does not parse, the out
            // variable holds the enum's zero value, and that is what gets stored, without any
            // error.
            Enum.TryParse<IXDETO.SAFTAnalyserLite.Model.TaxAccountingBasis>(oldHeader.TaxAccountingBasis.ToString(), true, out enumtaxefective);
            result.TaxAccountingBasis = enumtaxefective;
            result.TaxEntity = oldHeader.TaxEntity;
            result.TaxRegistrationNumber = oldHeader.TaxRegistrationNumber;
            result.Telephone = oldHeader.Telephone;
            result.Website = oldHeader.Website;

            return result;
        }

        /// <summary>
        /// Each of the five master-file collections goes through its own helper; a null collection
        /// comes back null, and the helpers treat empty input in different ways.
        /// </summary>
        private static Model.AuditFileMasterFiles GetMastesFiles(Model.V2.AuditFileMasterFiles masterFilesOld)
        {
            if (masterFilesOld == null)
                return null;

            return new Model.AuditFileMasterFiles
            {
                Customer = GetCustomers(masterFilesOld.Customer),
                Product = GetProducts(masterFilesOld.Product),
                TaxTable = GetTaxTable(masterFilesOld.TaxTable),
                Supplier = GetSupplier(masterFilesOld.Supplier),
                GeneralLedger = GetGeneralLedger(masterFilesOld.GeneralLedger)
            };
        }

        /// <summary>
        /// Converts ledger accounts one for one, copying the ID, description and both opening
        /// balances unchanged.
        /// </summary>
        private static Model.GeneralLedger[] GetGeneralLedger(Model.V2.GeneralLedger[] generalLedgersOld)
        {
            if (generalLedgersOld == null)
                return null;

            List<Model.GeneralLedger> result = new List<Model.GeneralLedger>();
            Model.GeneralLedger aux;
            foreach (Model.V2.GeneralLedger item in generalLedgersOld)
            {
                aux = new Model.GeneralLedger();
                aux.AccountDescription = item.AccountDescription;
                aux.AccountID = item.AccountID;
                aux.OpeningCreditBalance = item.OpeningCreditBalance;
                aux.OpeningDebitBalance = item.OpeningDebitBalance;
                result.Add(aux);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Converts suppliers one for one; the billing address and the list of ship-from addresses
        /// are rebuilt as new objects.
        /// </summary>
        private static Model.Supplier[] GetSupplier(Model.V2.Supplier[] suppliersOld)
        {
            if (suppliersOld == null)
                return null;

            List<Model.Supplier> result = new List<Model.Supplier>();
            Model.Supplier aux;
            // The address list is created again for each supplier that has ship-from addresses, so
            // suppliers never share a list.
            List<Model.SupplierAddressStructure> lstaddress;
            foreach (Model.V2.Supplier item in suppliersOld)
            {
                aux = new Model.Supplier();
                aux.AccountID = item.AccountID;
                // A supplier without a billing address keeps BillingAddress null.
                if (item.BillingAddress != null)
                {
                    aux.BillingAddress = new IXDETO.SAFTAnalyserLite.Model.SupplierAddressStructure();
                    aux.BillingAddress.AddressDetail = item.BillingAddress.AddressDetail;
                    aux.BillingAddress.BuildingNumber = item.BillingAddress.BuildingNumber;
                    aux.BillingAddress.City = item.BillingAddress.City;
                    aux.BillingAddress.Country = item.BillingAddress.Country;
                    aux.BillingAddress.PostalCode = item.BillingAddress.PostalCode;
                    aux.BillingAddress.Region = item.BillingAddress.Region;
                    aux.BillingAddress.StreetName = item.BillingAddress.StreetName;
                }
                aux.CompanyName = item.CompanyName;
                aux.Contact = item.Contact;
                aux.Email = item.Email;
                aux.Fax = item.Fax;
                aux.SelfBillingIndicator = item.SelfBillingIndicator;
                // ShipFromAddress is assigned only when the old supplier has at least one address,
                // so a null or empty array leaves the new property at its starting value.
                if (item.ShipFromAddress != null && item.ShipFromAddress.Length > 0)
                {
                    lstaddress = new List<Model.SupplierAddressStructure>();
                    foreach (Model.V2.SupplierAddressStructure itemaddress in item.ShipFromAddress)
                    {
                        lstaddress.Add(new Model.SupplierAddressStructure
                        {
                            AddressDetail = itemaddress.AddressDetail,
                            BuildingNumber = itemaddress.BuildingNumber,
                            City = itemaddress.City,
                            Country = itemaddress.Country,
                            PostalCode = itemaddress.PostalCode,
                            Region = itemaddress.Region,
                            StreetName = itemaddress.StreetName
                        });
                    }

                    aux.ShipFromAddress = lstaddress.ToArray();
                }
                aux.SupplierID = item.SupplierID;
                aux.SupplierTaxID = item.SupplierTaxID;
                aux.Telephone = item.Telephone;
                aux.Website = item.Website;
                result.Add(aux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// A null table gives null; a non-null table, even an empty one, gives an array.
        /// </summary>
        private static Model.TaxTableEntry[] GetTaxTable(Model.V2.TaxTableEntry[] taxesOld)
        {
            if (taxesOld == null)
                return null;

            List<Model.TaxTableEntry> result = new List<Model.TaxTableEntry>();
            // Count() comes from LINQ and reads the array length; a zero count skips the loop, so
            // an empty table yields an empty array.
            if (taxesOld.Count() > 0)
            {
                Model.TaxTableEntry aux;
                foreach (Model.V2.TaxTableEntry item in taxesOld)
                {
                    aux = new Model.TaxTableEntry();
                    aux.Description = item.Description;
                    aux.Item = item.Item;
                    // ItemElementName for tax table entries is moved into ItemChoiceType2, and the
                    // tax type is moved by name into the TaxType enum shared with line taxes.
                    aux.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType2>(item.ItemElementName.ToString());
                    aux.TaxCode = item.TaxCode;
                    aux.TaxCountryRegion = item.TaxCountryRegion;
                    aux.TaxExpirationDate = item.TaxExpirationDate;
                    // The expiration date is copied with its Specified flag, so an entry without
                    // an expiration date keeps it flagged as absent.
                    aux.TaxExpirationDateSpecified = item.TaxExpirationDateSpecified;
                    aux.TaxType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.TaxType>(item.TaxType.ToString());
                    result.Add(aux);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Converts products one for one; a null array gives null and an empty one gives an empty
        /// array.
        /// </summary>
        private static Model.Product[] GetProducts(Model.V2.Product[] productsOld)
        {
            if (productsOld == null)
                return null;

            List<Model.Product> result = new List<Model.Product>();
            Model.Product aux;
            foreach (Model.V2.Product item in productsOld)
            {
                aux = new Model.Product();
                aux.ProductCode = item.ProductCode;
                aux.ProductDescription = item.ProductDescription;
                aux.ProductGroup = item.ProductGroup;
                aux.ProductNumberCode = item.ProductNumberCode;
                // ProductType is moved by name, so each old name must exist in the new ProductType
                // enum.
                aux.ProductType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ProductType>(item.ProductType.ToString());
                result.Add(aux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Converts customers one for one; the billing address and ship-to addresses are rebuilt as
        /// new objects in the same way as for suppliers.
        /// </summary>
        private static Model.Customer[] GetCustomers(Model.V2.Customer[] customersOld)
        {
            if (customersOld == null)
                return null;

            List<Model.Customer> result = new List<Model.Customer>();
            Model.Customer resultAux = null;

            List<Model.AddressStructure> lstaddress;

            foreach (Model.V2.Customer item in customersOld)
            {
                resultAux = new Model.Customer();
                resultAux.AccountID = item.AccountID;
                // A customer without a billing address keeps BillingAddress null.
                if (item.BillingAddress != null)
                {
                    resultAux.BillingAddress = new IXDETO.SAFTAnalyserLite.Model.AddressStructure();
                    resultAux.BillingAddress.AddressDetail = item.BillingAddress.AddressDetail;
                    resultAux.BillingAddress.BuildingNumber = item.BillingAddress.BuildingNumber;
                    resultAux.BillingAddress.City = item.BillingAddress.City;
                    resultAux.BillingAddress.Country = item.BillingAddress.Country;
                    resultAux.BillingAddress.PostalCode = item.BillingAddress.PostalCode;
                    resultAux.BillingAddress.Region = item.BillingAddress.Region;
                    resultAux.BillingAddress.StreetName = item.BillingAddress.StreetName;
                }
                resultAux.CompanyName = item.CompanyName;
                resultAux.Contact = item.Contact;
                resultAux.CustomerID = item.CustomerID;
                resultAux.CustomerTaxID = item.CustomerTaxID;
                resultAux.Email = item.Email;
                resultAux.Fax = item.Fax;
                resultAux.SelfBillingIndicator = item.SelfBillingIndicator;
                // ShipToAddress is assigned only when the old customer has at least one address; a
                // new list is built for each such customer.
                if (item.ShipToAddress != null && item.ShipToAddress.Length > 0)
                {
                    lstaddress = new List<Model.AddressStructure>();
                    foreach (Model.V2.AddressStructure itemaddress in item.ShipToAddress)
                    {
                        lstaddress.Add(new Model.AddressStructure
                        {
                            AddressDetail = itemaddress.AddressDetail,
                            BuildingNumber = itemaddress.BuildingNumber,
                            City = itemaddress.City,
                            Country = itemaddress.Country,
                            PostalCode = itemaddress.PostalCode,
                            Region = itemaddress.Region,
                            StreetName = itemaddress.StreetName
                        });
                    }

                    resultAux.ShipToAddress = lstaddress.ToArray();
                }
                resultAux.Telephone = item.Telephone;
                resultAux.Website = item.Website;
                result.Add(resultAux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Shared by the invoice, work document and movement totals; a null currency gives null,
        /// otherwise the four fields are copied unchanged.
        /// </summary>
        private static Model.Currency GetCurrency(Model.V2.Currency currencyOld)
        {
            if (currencyOld == null)
                return null;

            return new Model.Currency
            {
                CurrencyAmount = currencyOld.CurrencyAmount,
                CurrencyCode = currencyOld.CurrencyCode,
                ExchangeRate = currencyOld.ExchangeRate,
                ExchangeRateSpecified = currencyOld.ExchangeRateSpecified
            };
        }

        /// <summary>
        /// Used by the line helpers of all three document types; a null array gives null, and an
        /// empty one gives an empty array.
        /// </summary>
        private static Model.OrderReferences[] GetOrderReferences(Model.V2.OrderReferences[] orderReferencesOld)
        {
            if (orderReferencesOld == null)
                return null;

            List<Model.OrderReferences> result = new List<Model.OrderReferences>();
            Model.OrderReferences aux;
            foreach (Model.V2.OrderReferences item in orderReferencesOld)
            {
                aux = new Model.OrderReferences();
                aux.OrderDate = item.OrderDate;
                // The order date is copied with its Specified flag, so a reference without a date
                // keeps it flagged as absent.
                aux.OrderDateSpecified = item.OrderDateSpecified;
                aux.OriginatingON = item.OriginatingON;
                result.Add(aux);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Converts invoice line references, copying each reference and its reason in order.
        /// </summary>
        private static Model.References[] GetLineReferences(Model.V2.References[] referencesOld)
        {
            // Both null and empty input give null, so a converted line never carries an empty
            // References array.
            if (referencesOld == null || referencesOld.Length == 0)
                return null;

            List<Model.References> result = new List<Model.References>();
            foreach (Model.V2.References item in referencesOld)
                result.Add(new Model.References
                {
                    Reason = item.Reason,
                    Reference = item.Reference
                });

            return result.ToArray();
        }

        /// <summary>
        /// Used for ShipFrom and ShipTo on both invoices and stock movements; a null shipping point
        /// gives null.
        /// </summary>
        private static Model.ShippingPointStructure GetShippingPoint(Model.V2.ShippingPointStructure shippingPointOld)
        {
            if (shippingPointOld == null)
                return null;

            Model.ShippingPointStructure result = new Model.ShippingPointStructure();
            result.DeliveryDate = shippingPointOld.DeliveryDate;
            result.DeliveryDateSpecified = shippingPointOld.DeliveryDateSpecified;
            result.DeliveryID = shippingPointOld.DeliveryID;
            // The address is rebuilt only when present, so a shipping point without an address
            // keeps Address null.
            if (shippingPointOld.Address != null)
            {
                result.Address = new IXDETO.SAFTAnalyserLite.Model.AddressStructure();
                result.Address.AddressDetail = shippingPointOld.Address.AddressDetail;
                result.Address.BuildingNumber = shippingPointOld.Address.BuildingNumber;
                result.Address.City = shippingPointOld.Address.City;
                result.Address.Country = shippingPointOld.Address.Country;
                result.Address.PostalCode = shippingPointOld.Address.PostalCode;
                result.Address.Region = shippingPointOld.Address.Region;
                result.Address.StreetName = shippingPointOld.Address.StreetName;
            }

            return result;
        }

        /// <summary>
        /// Always returns a Tax object: a null input gives one whose fields keep their default
        /// values, because the result is created before the null check.
        /// </summary>
        private static Model.Tax GetTax(Model.V2.Tax taxOld)
        {
            Model.Tax result = new Model.Tax();

            if (taxOld != null)
            {
                result.Item = taxOld.Item;
                // Item is copied and ItemElementName is moved into ItemChoiceType1, and TaxType is
                // moved by name into the same TaxType enum that the tax table uses.
                result.ItemElementName = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.ItemChoiceType1>(taxOld.ItemElementName.ToString());
                result.TaxCode = taxOld.TaxCode;
                result.TaxCountryRegion = taxOld.TaxCountryRegion;
                result.TaxType = EnumParser.Parse<IXDETO.SAFTAnalyserLite.Model.TaxType>(taxOld.TaxType.ToString());
            }
            return result;
        }

    }
}
