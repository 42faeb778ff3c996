/*
 * Backs a pane that shows an audit file's general ledger entries as a drill-down from journals to
 * their transactions to those transactions' lines, with the file's declared totals beside totals
 * computed from what is shown. The mediator message SAFT_FILE_OPENED delivers the parsed
 * AuditFile, which fills the declared summary values and the journal list, and ResetSaftFile
 * clears everything. Setting the journal list recomputes the shown totals and raises change
 * notifications for all six summary properties, which have no notification of their own. Selecting
 * a journal fills its transactions, and selecting a transaction fills its lines. Each level has a
 * text filter that rebuilds its list from the unfiltered source one level up.
 */
#region using...
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;
#endregion

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class GeneralLedgerEntriesViewModel : DocumentPartViewModel
    {
        /// <summary>
        /// Journals currently shown: either the file's full array or the subset left by
        /// FilterGeneralLedgerEntriesJournal.
        /// </summary>
        private GeneralLedgerEntriesJournal[] generalLedgerEntriesJournal;
        /// <summary>
        /// Selected journal; its transaction array is the source that FilterTransactions searches.
        /// </summary>
        private GeneralLedgerEntriesJournal journal;
        /// <summary>
        /// Transactions shown for the selected journal, full or filtered; transaction is the
        /// selected one, and its lines feed transactionLines.
        /// </summary>
        private GeneralLedgerEntriesJournalTransaction[] transactions;
        private GeneralLedgerEntriesJournalTransaction transaction;
        private GeneralLedgerEntriesJournalTransactionLine[] transactionLines;

        /// <summary>
        /// Registers with the mediator so that LoadGeneralLedgerEntries receives SAFT_FILE_OPENED.
        /// In the designer there is no registration, so the view model stays empty.
        /// </summary>
        public GeneralLedgerEntriesViewModel()
            : base("Movimentos")
        {
            if (!MEFedMVVM.Common.Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            // The selection is cleared top-down, one level per assignment. Journal = null does not
            // clear Transactions, and Transaction = null does not clear TransactionLines, so each
            // level needs its own line.
            Journal = null;
            Transactions = null;
            Transaction = null;
            TransactionLines = null;

            // Zeroed explicitly because assigning null to GeneralLedgerEntriesJournal skips the
            // block that recomputes these values; that assignment then notifies them.
            DocNumberOfEntries = 0;
            DocTotalCredit = null;
            DocTotalDebit = null;
            NumberOfEntries = null;
            TotalCredit = null;
            TotalDebit = null;
            // Runs last so that its notifications publish the cleared values set just above.
            GeneralLedgerEntriesJournal = null;
        }

        /// <summary>
        /// Copies the declared entry count and the credit and debit totals before assigning the
        /// journals, because that assignment raises the notifications for them. The totals use the
        /// current culture's currency format. If the file has no GeneralLedgerEntries section,
        /// nothing here changes.
        /// </summary>
        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadGeneralLedgerEntries(AuditFile saft)
        {
            if (saft.GeneralLedgerEntries != null)
            {
                NumberOfEntries = saft.GeneralLedgerEntries.NumberOfEntries;
                TotalCredit = saft.GeneralLedgerEntries.TotalCredit.ToString("c");
                TotalDebit = saft.GeneralLedgerEntries.TotalDebit.ToString("c");
                GeneralLedgerEntriesJournal = saft.GeneralLedgerEntries.Journal;
            }
        }

        public GeneralLedgerEntriesJournal[] GeneralLedgerEntriesJournal
        {
            get
            {
                // Fallback for when the list is read before any file-opened message arrived. It
                // writes the field directly, so no notifications are raised and the Doc values are
                // not computed on this path.
                if (generalLedgerEntriesJournal == null && 
                    SaftAnalyser.Instance.SaftFile != null && 
                    SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries != null)
                {
                    // carregar o poço da informação caso ele exista.
                    generalLedgerEntriesJournal = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.Journal;
                    NumberOfEntries = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.NumberOfEntries;
                    TotalCredit = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.TotalCredit.ToString("c");
                    TotalDebit = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.TotalDebit.ToString("c");
                }
                return generalLedgerEntriesJournal;
            }
            set
            {
                generalLedgerEntriesJournal = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.GeneralLedgerEntriesJournal));
                // On null the three Doc values keep whatever they held, and the notifications
                // below still fire.
                if (generalLedgerEntriesJournal != null)
                {
                    // Counts the transactions of the journals still shown, as NumberOfEntries
                    // counts the file's; a journal may hold none.
                    DocNumberOfEntries = generalLedgerEntriesJournal.Where(c => c.Transaction != null).Sum(c => c.Transaction.Length);
                    // Only lines tagged CreditAmount count, and each is rounded to 2 decimals away
                    // from zero before summing. Two lines of 1.005 give 1.01 + 1.01 = 2.02,
                    // whereas rounding their sum would give 2.01.
                    DocTotalCredit = generalLedgerEntriesJournal.Where(c => c.Transaction != null).Sum(c => c.Transaction.Sum(t => t.Line.Sum(l =>
                                                                 l.ItemElementName == ItemChoiceType4.CreditAmount ? 
                                                                    Math.Round(l.Item, 2, MidpointRounding.AwayFromZero) : 
                                                                    (decimal)0))).ToString("c");
                    // Same sum for lines tagged DebitAmount; by its tag a line counts toward
                    // credit or debit, never both.
                    DocTotalDebit = generalLedgerEntriesJournal.Where(c => c.Transaction != null).Sum(c => c.Transaction.Sum(t => t.Line.Sum(l =>
                                                                            l.ItemElementName == ItemChoiceType4.DebitAmount ?
                                                                               Math.Round(l.Item, 2, MidpointRounding.AwayFromZero) :
                                                                               (decimal)0))).ToString("c");
                }
                // All six summary properties are announced here, since their own setters raise
                // nothing.
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.DocNumberOfEntries));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.DocTotalCredit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.DocTotalDebit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.NumberOfEntries));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.TotalCredit));
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.TotalDebit));
            }
        }

        public GeneralLedgerEntriesJournal Journal
        {
            get { return journal; }
            set
            {
                journal = value;
                // A null journal leaves Transactions as they were. A new journal replaces them
                // with its full, unfiltered list, even if FilterTransactions still holds text.
                if (journal != null)
                {
                    Transactions = journal.Transaction;
                }                

                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.Journal));
            }
        }

        public GeneralLedgerEntriesJournalTransaction[] Transactions
        {
            get { return transactions; }
            set
            {
                transactions = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.Transactions));
            }
        }

        public GeneralLedgerEntriesJournalTransaction Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                // A null selection leaves the shown lines in place. A new transaction shows all of
                // its lines, regardless of any text in FilterTransactionLines.
                if (transaction != null)
                {
                    TransactionLines = transaction.Line;
                }
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.Transaction));
            }
        }

        public GeneralLedgerEntriesJournalTransactionLine[] TransactionLines
        {
            get { return transactionLines; }
            set
            {
                transactionLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<GeneralLedgerEntriesViewModel>(x => x.TransactionLines));
            }
        }

        /// <summary>
        /// Number of transactions in the journals currently shown. These plain auto-properties
        /// raise no change notification, so views see new values only through the
        /// GeneralLedgerEntriesJournal setter.
        /// </summary>
        public Int32 DocNumberOfEntries { get; set; }

        public String DocTotalCredit { get; set; }

        public String DocTotalDebit { get; set; }

        /// <summary>
        /// File's declared totals, kept as text; TotalCredit and TotalDebit hold currency-formatted
        /// strings.
        /// </summary>
        public String NumberOfEntries { get; set; }

        public String TotalCredit { get; set; }

        public String TotalDebit { get; set; }

        private string filterGeneralLedgerEntriesJournal;
        /// <summary>
        /// Always filters the full journal list from the file, never the currently filtered one; an
        /// empty filter restores the full list. Without journals there is nothing to filter.
        /// </summary>
        public string FilterGeneralLedgerEntriesJournal
        {
            get { return filterGeneralLedgerEntriesJournal; }
            set
            {
                filterGeneralLedgerEntriesJournal = value;
                if (SaftAnalyser.Instance.SaftFile == null || SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries == null ||
                    SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.Journal == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(filterGeneralLedgerEntriesJournal))
                {
                    GeneralLedgerEntriesJournal = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.Journal;
                    return;
                }
                // Keeps journals whose Description or JournalID contains the text, ignoring case.
                // The setter then recomputes the Doc values for just these journals, while the
                // selected Journal is left as it was.
                GeneralLedgerEntriesJournal = SaftAnalyser.Instance.SaftFile.GeneralLedgerEntries.Journal.Where(c =>
                            (!string.IsNullOrEmpty(c.Description) && c.Description.IndexOf(filterGeneralLedgerEntriesJournal, StringComparison.OrdinalIgnoreCase) >= 0) ||
                            (!string.IsNullOrEmpty(c.JournalID) && c.JournalID.IndexOf(filterGeneralLedgerEntriesJournal, StringComparison.OrdinalIgnoreCase) >= 0)
                        ).ToArray();
            }
        }

        private string filterTransactions;
        /// <summary>
        /// Filters the selected journal's transactions; with none there is nothing to filter.
        /// </summary>
        public String FilterTransactions
        {
            get {return filterTransactions;}
            set
            {
                filterTransactions = value;
                // Journal.Transaction is checked too, since a journal may hold no transactions.
                if (Journal == null || Journal.Transaction == null)
                {
                    return;
                }
                // An empty filter restores the selected journal's full transaction list.
                if (string.IsNullOrEmpty(filterTransactions))
                {
                    Transactions = Journal.Transaction;
                    return;
                }
                // Case-insensitive substring match on five text fields or on the name of the
                // TransactionType value. Typing part of an enum member's name therefore keeps
                // every transaction of that type.
                Transactions = Journal.Transaction.Where(c =>
                                                         (!string.IsNullOrEmpty(c.Description) &&
                                                           c.Description.IndexOf(filterTransactions,
                                                                                 StringComparison.OrdinalIgnoreCase) >=
                                                           0) ||
                                                         (!string.IsNullOrEmpty(c.DocArchivalNumber) &&
                                                           c.DocArchivalNumber.IndexOf(filterTransactions,
                                                                                       StringComparison.OrdinalIgnoreCase
                                                                                           ) >= 0) ||
                                                         (!string.IsNullOrEmpty(c.Period) &&
                                                           c.Period.IndexOf(filterTransactions,
                                                                            StringComparison.OrdinalIgnoreCase) >= 0) ||
                                                         (!string.IsNullOrEmpty(c.SourceID) &&
                                                           c.SourceID.IndexOf(filterTransactions,
                                                                              StringComparison.OrdinalIgnoreCase) >=
                                                           0) ||
                                                         (!string.IsNullOrEmpty(c.TransactionID) &&
                                                           c.TransactionID.IndexOf(filterTransactions,
                                                                                   StringComparison.OrdinalIgnoreCase) >=
                                                           0) ||
                                                         ((c.TransactionType.ToString()).IndexOf(filterTransactions,
                                                                                      StringComparison.OrdinalIgnoreCase
                                                                                      ) >= 0)).ToArray();
            }
        }

        private string filterTransactionLines;
        /// <summary>
        /// Filters the selected transaction's lines; with none selected there is nothing to filter.
        /// </summary>
        public String FilterTransactionLines
        {
            get { return filterTransactionLines; }
            set
            {
                filterTransactionLines = value;
                if (Transaction == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(filterTransactionLines))
                {
                    TransactionLines = Transaction.Line;
                    return;
                }
                // Matches Description, AccountID, RecordID, SourceDocumentID or the name of the
                // line's tag. Tags such as CreditAmount match by name, so typing "credit" keeps
                // every credit line.
                TransactionLines = Transaction.Line.Where(c =>
                                                          (!string.IsNullOrEmpty(c.Description) &&
                                                            c.Description.IndexOf(filterTransactionLines,
                                                                                  StringComparison.OrdinalIgnoreCase) >=
                                                            0) || (
                                                                       !string.IsNullOrEmpty(c.AccountID) &&
                                                                       c.AccountID.IndexOf(filterTransactionLines,
                                                                                           StringComparison.
                                                                                               OrdinalIgnoreCase) >= 0) ||
                                                          (
                                                               !string.IsNullOrEmpty(c.RecordID) &&
                                                               c.RecordID.IndexOf(filterTransactionLines,
                                                                                  StringComparison.OrdinalIgnoreCase) >=
                                                               0) ||
                                                          (!string.IsNullOrEmpty(c.SourceDocumentID) &&
                                                            c.SourceDocumentID.IndexOf(filterTransactionLines,
                                                                                       StringComparison.
                                                                                           OrdinalIgnoreCase) >= 0) ||
                                                          (((c.ItemElementName).ToString()).IndexOf(
                                                                                                 filterTransactionLines,
                                                                                                 StringComparison.
                                                                                                     OrdinalIgnoreCase) >=
                                                           0)).ToArray();
            }
        }
    }
}
