/*
 * Shows one SAFT payment document: the payment itself, its lines as a bindable collection, the
 * matching customer from the loaded SAFT master files and a summary per tax rate, plus a command
 * that exports the payment to Excel. Setting CurrentPayment looks up the customer and rebuilds the
 * lines collection, and the tax summary is computed from those lines. The export is a static
 * method that writes a header sheet and a lines sheet with outline-grouped source-document rows,
 * saves the workbook to the temp folder and opens it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.SAFT;
using OfficeOpenXml;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using OfficeOpenXml.Table;

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    public class PaymentViewModel : ViewModels.Pane.DocumentPartViewModel
    {
        public PaymentViewModel(SourceDocumentsPaymentsPayment payment)
            : base("Recibos")
        {
            // Outside the designer, the payment is loaded and the command is created; in design
            // mode all of this is skipped and DoOpenExcelCommand stays null.
            if (!MEFedMVVM.Common.Designer.IsInDesignMode)
            {
                Cinch.Mediator.Instance.Register(this);

                CurrentPayment = payment;
                // GetTaxResume reads CurrentPaymentLines, which the CurrentPayment setter has just
                // filled, so it must run after that assignment.
                GetTaxResume();

                DoOpenExcelCommand = new SimpleCommand<object, object>(CanOpenExcel, OpenExcel);
            }
        }

        /// <summary>
        /// Clears the payment, its lines and the tax summary; PaymentCustomer keeps its value.
        /// </summary>
        internal override void ResetSaftFile()
        {
            CurrentPayment = null;
            CurrentPaymentLines = null;
            Resumo = null;
        }

        #region Properties
        private SourceDocumentsPaymentsPayment currentPayment;
        public SourceDocumentsPaymentsPayment CurrentPayment
        {
            get { return currentPayment; }
            set
            {
                currentPayment = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentViewModel>(x => x.CurrentPayment));

                // The customer is looked up only when there is a payment and the loaded SAFT file
                // has a customer list; otherwise PaymentCustomer keeps its previous value and is
                // not cleared.
                if (currentPayment != null
                    && SaftAnalyser.Instance.SaftFile != null
                    && SaftAnalyser.Instance.SaftFile.MasterFiles != null
                    && SaftAnalyser.Instance.SaftFile.MasterFiles.Customer != null)
                {
                    // Matches on CustomerID ignoring case; FirstOrDefault gives null when no
                    // master-file customer has that ID.
                    PaymentCustomer = SaftAnalyser.Instance.SaftFile.MasterFiles
                                                .Customer.Where(c => c.CustomerID.Equals(currentPayment.CustomerID, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                }

                // Lines are copied into a new ObservableCollection for binding; a null payment
                // gives null lines.
                CurrentPaymentLines = currentPayment != null
                    ? new ObservableCollection<SourceDocumentsPaymentsPaymentLine>(currentPayment.Line)
                    : null;
            }
        }

        private ObservableCollection<SourceDocumentsPaymentsPaymentLine> currentPaymentLines;
        public ObservableCollection<SourceDocumentsPaymentsPaymentLine> CurrentPaymentLines
        {
            get { return currentPaymentLines; }
            set
            {
                currentPaymentLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentViewModel>(x => x.CurrentPaymentLines));
            }
        }

        private Customer paymentCustomer;
        public Customer PaymentCustomer
        {
            get { return paymentCustomer; }
            set { paymentCustomer = value; NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentViewModel>(x => x.PaymentCustomer)); }
        }

        private ResumoIva[] resumo;
        public ResumoIva[] Resumo
        {
            get { return resumo; }
            set { resumo = value; NotifyPropertyChanged(ObservableHelper.CreateArgs<PaymentViewModel>(x => x.Resumo)); }
        }

        /// <summary>
        /// Groups the lines by tax code and rate. Each group's line amounts sum to Incidencia, and
        /// amount times rate / 100 sums to Valor. For example, two lines with code X at rate 23 and
        /// amounts 100 and 50 give Taxa 0.23 shown as a percentage, Incidencia 150 and Valor 23 +
        /// 11.5 = 34.5. CurrentPaymentLines must be non-null here.
        /// </summary>
        private void GetTaxResume()
        {
            Resumo = CurrentPaymentLines
                    .GroupBy(l => new { l.Tax.TaxCode, l.Tax.Item })
                    .Select(g => new ResumoIva
                    {
                        Codigo = g.Key.TaxCode,
                        Taxa = (g.Key.Item * 0.01M).ToString("p"),
                        Valor = g.Sum(linha => linha.Item * linha.Tax.Item * 0.01M),
                        Incidencia = g.Sum(linha => linha.Item),
                    })
                 .ToArray();
        }
        #endregion

        // Commands
        #region DoOpenExcelCommand

        public SimpleCommand<object, object> DoOpenExcelCommand { get; set; }

        private void OpenExcel(object args)
        {
            OpenPaymentInExcel(CurrentPayment, CurrentPaymentLines.ToArray());
        }
        /// <summary>
        /// Enables the export only when there is at least one line, which also keeps OpenExcel's
        /// ToArray call off a null collection.
        /// </summary>
        internal bool CanOpenExcel(object args)
        {
            return CurrentPaymentLines != null && CurrentPaymentLines.Count > 0;
        }
        #endregion

        /// <summary>
        /// Builds a workbook with a one-row header sheet and, when lines are given, a lines sheet,
        /// saves it under a random name in the temp folder and opens it; a null payment does
        /// nothing.
        /// </summary>
        internal static void OpenPaymentInExcel
            (SourceDocumentsPaymentsPayment CurrentPayment, SourceDocumentsPaymentsPaymentLine[] lines)
        {
            if (CurrentPayment != null)
            {
                // Header
                DataTable dt = new DataTable("Payment");
                dt.Columns.Add("PaymentRefNo", typeof(string));
                dt.Columns.Add("Estado", typeof(string));
                dt.Columns.Add("Data documento", typeof(DateTime));
                dt.Columns.Add("Data sistema", typeof(DateTime));

                dt.Columns.Add("Total s/ IVA", typeof(decimal));
                dt.Columns.Add("Total", typeof(decimal));
                dt.Columns.Add("Total imposto", typeof(decimal));

                dt.Columns.Add("Cliente", typeof(string));
                dt.Columns.Add("Periodo", typeof(int));
                dt.Columns.Add("Transacção", typeof(string));
                // Values follow the column order above; int.Parse throws if Period is not an
                // integer string.
                dt.Rows.Add(CurrentPayment.PaymentRefNo,
                    CurrentPayment.DocumentStatus.PaymentStatus.ToString(),
                    CurrentPayment.DocumentStatus.PaymentStatusDate,
                    CurrentPayment.SystemEntryDate,
                    CurrentPayment.DocumentTotals.NetTotal,
                    CurrentPayment.DocumentTotals.GrossTotal,
                    CurrentPayment.DocumentTotals.TaxPayable,
                    CurrentPayment.CustomerID,
                    int.Parse(CurrentPayment.Period),
                    CurrentPayment.TransactionID);

                ExcelPackage Ex = new ExcelPackage();
                ExcelWorksheet WsHeader = Ex.Workbook.Worksheets.Add("SAFT Payment");
                // LoadFromDataTable writes the header to row 1 and the data to row 2, so these
                // formats land on the two date columns (C, D) and the three totals (E to G).
                WsHeader.Cells["C2"].Style.Numberformat.Format = "yyyy-MM-dd";
                WsHeader.Cells["D2"].Style.Numberformat.Format = "yyyy-MM-dd hh:mm:ss";
                WsHeader.Cells["E2"].Style.Numberformat.Format = "#,##0.00";
                WsHeader.Cells["F2"].Style.Numberformat.Format = "#,##0.00";
                WsHeader.Cells["G2"].Style.Numberformat.Format = "#,##0.00";
                WsHeader.Cells["A1"].LoadFromDataTable(dt, true, TableStyles.Medium9);
                WsHeader.Cells[WsHeader.Dimension.Address].AutoFitColumns();


                // Lines
                if (lines != null)
                {
                    int r = 2; // start in row 2


                    ExcelWorksheet WsLines = Ex.Workbook.Worksheets.Add("SAFT Payment Lines");
                    WsLines.Cells[1, 1].Value = "Line Number";
                    WsLines.Cells[1, 2].Value = "Value";
                    WsLines.Cells[1, 3].Value = "Operation";
                    WsLines.Cells[1, 4].Value = "Settlement Amount";
                    WsLines.Cells[1, 5].Value = "Tax";
                    WsLines.Cells[1, 6].Value = "Tax Exemption Reason";
                    WsLines.Cells[1, 7].Value = "Description";
                    WsLines.Cells[1, 8].Value = "Invoice Date";
                    WsLines.Cells[1, 9].Value = "Originating ON";
                    WsLines.Cells[1, 10].Value = "DocNumber";



                    // Each payment line takes one outline-level-0 row, followed by one level-1 row
                    // per source document that fills only columns 7 to 9, and r always ends on the
                    // next free row. For example, a line with two source documents followed by a
                    // line with one fills rows 2, 3–4, 5 and 6, and leaves r at 7.
                    foreach (var l in lines)
                    {
                        WsLines.Row(r).OutlineLevel = 0;
                        WsLines.Cells[r, 1].Value = l.LineNumber;
                        WsLines.Cells[r, 2].Value = l.Item;
                        WsLines.Cells[r, 3].Value = l.ItemElementName.ToString();
                        WsLines.Cells[r, 4].Value = l.SettlementAmount;
                        WsLines.Cells[r, 5].Value = l.Tax.Item;
                        WsLines.Cells[r, 6].Value = l.TaxExemptionReason;
                        WsLines.Cells[r, 10].Value = l.DocNo;

                        foreach (var srcdoc in l.SourceDocumentID)
                        {
                            r++;
                            WsLines.Row(r).OutlineLevel = 1;

                            WsLines.Cells[r, 7].Value = srcdoc.Description;
                            WsLines.Cells[r, 8].Value = srcdoc.InvoiceDate;
                            WsLines.Cells[r, 9].Value = srcdoc.OriginatingON;
                        }
                        r++;
                    }
                    // With r at 7, the date format covers H2:H8 and the sums go in row 9 over rows
                    // 2 to 8; source-document rows leave B, D and E empty, so only line rows count
                    // in the sums.
                    WsLines.Cells[string.Format("H2:H{0}", r + 1)].Style.Numberformat.Format = "yyyy-MM-dd";

                    // sum 
                    WsLines.Cells[string.Format("B{0}", r + 2)].Formula = string.Format("SUM(B2:B{0})", r + 1);
                    WsLines.Cells[string.Format("D{0}", r + 2)].Formula = string.Format("SUM(D2:D{0})", r + 1);
                    WsLines.Cells[string.Format("E{0}", r + 2)].Formula = string.Format("SUM(E2:E{0})", r + 1);

                    // The table runs from header row 1 to the last written row (r - 1) across all
                    // ten columns, which leaves the sum row outside it.
                    WsLines.Tables.Add(new ExcelAddressBase(1, 1, r - 1, 10), "PaymentLines");
                    WsLines.Tables["PaymentLines"].TableStyle = TableStyles.Medium9;

                    // Puts each outline group's summary row above its detail, so a payment line
                    // row heads its source-document rows.
                    WsLines.OutLineSummaryBelow = false;
                    WsLines.Cells[WsLines.Dimension.Address].AutoFitColumns();

                }


                // create file and save in temp folder
                FileInfo excelFile = new FileInfo(Path.GetTempPath() + Path.GetRandomFileName() + ".xlsx");
                // GetTempPath ends with a separator, so plain concatenation gives a full path;
                // Process.Start then opens the saved file in the application registered for .xlsx.
                Ex.SaveAs(excelFile);

                // show excel file 
                Process.Start(excelFile.FullName);
            }
        }
    }
}
