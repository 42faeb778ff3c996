/*
 * WPF validation rules that mark a bound row as invalid when the shared analyser's error list
 * holds messages for it. The generic rule takes the row from a BindingGroup and picks errors whose
 * TypeofError is the row's type and whose UID matches the row's Pk. It joins their descriptions
 * into the failure message, one per line. Each subclass only fixes the row type, so the rule can
 * be named in XAML without generic syntax.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Windows.Controls;
using IXDETO.SAFTAnalyserLite.Model;
using System.Windows.Data;

namespace IXDETO.SAFTAnalyserLite.SAFT.Validations {
    public class CustomValidationRule<T> : ValidationRule where T : BaseData {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            // Only the first item of the binding group is checked.
            var rowToValidate = (value as BindingGroup).Items[0] as T;
            if (SaftAnalyser.Instance.MensagensErro != null && SaftAnalyser.Instance.MensagensErro.Count > 0) {
                // TypeofError must equal typeof(T) exactly, so errors recorded under a base or
                // derived type are not matched.
                var erros = SaftAnalyser.Instance.MensagensErro.Where(m => m.TypeofError == typeof(T) && m.UID.AreEqualIgnoreCase(rowToValidate.Pk));
                if (erros != null && erros.Count() > 0) {
                    var errorMessage = new StringBuilder();
                    foreach (var e in erros) {
                        errorMessage.AppendLine(e.Description);
                    }
                    // Example: two matching errors give a two-line message, each description
                    // followed by a line break.
                    return new ValidationResult(false, errorMessage.ToString());
                }
            }

            // A row passes when the error list is null or empty, or when no error matches it.
            return ValidationResult.ValidResult;
        }
    }


    public class PaymentValidationRule : CustomValidationRule<SourceDocumentsPaymentsPayment> {

    }

    public class PaymentLineValidationRule : CustomValidationRule<SourceDocumentsPaymentsPaymentLine> {

    }

    public class InvoiceValidationRule : CustomValidationRule<SourceDocumentsSalesInvoicesInvoice> {

    }
    public class InvoiceLineValidationRule : CustomValidationRule<SourceDocumentsSalesInvoicesInvoiceLine> {

    }
    public class MovementValidationRule : CustomValidationRule<SourceDocumentsMovementOfGoodsStockMovement> {

    }
    public class MovementLineValidationRule : CustomValidationRule<SourceDocumentsMovementOfGoodsStockMovementLine> {

    }
    public class WorkingDocumentsValidationRule : CustomValidationRule<SourceDocumentsWorkingDocumentsWorkDocument> {

    }
    public class WorkingDocumentsLineValidationRule : CustomValidationRule<SourceDocumentsWorkingDocumentsWorkDocumentLine> {

    }

    public class CustomersValidationRule : CustomValidationRule<Customer> {

    }
    public class ProductValidationRule : CustomValidationRule<Product> {

    }
    public class TaxValidationRule : CustomValidationRule<TaxTableEntry> {

    }
    public class SupplierValidationRule : CustomValidationRule<Supplier> {

    }

    public class GeneralLedgerValidationRule : CustomValidationRule<GeneralLedger> {

    }
    public class GeneralLedgerEntriesJournalValidationRule : CustomValidationRule<GeneralLedgerEntriesJournal> {

    }
    public class GeneralLedgerEntriesJournalTransactionValidationRule : CustomValidationRule<GeneralLedgerEntriesJournalTransaction> {

    }
    public class GeneralLedgerEntriesJournalTransactionLineValidationRule : CustomValidationRule<GeneralLedgerEntriesJournalTransactionLine> {

    }
}
