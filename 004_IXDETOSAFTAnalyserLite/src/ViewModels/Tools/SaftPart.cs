/*
 * Names the parts a tool can address; members get implicit values in declaration order, from
 * Invoices at 0 to ConvertPemKey at 11.
 */
using System.Linq.Expressions;
using System.Windows;
using Cinch;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using Microsoft.Win32;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    public enum SaftPart
    {
        Invoices,
        MovementOfGoods,
        Payments,
        WorkingDocuments,
        InvoicesSummary,
        GeneralLedgerEntries,
        GeneralLedger,
        Customers,
        Supplier,
        Products,
        Tax,
        ConvertPemKey
    }
}
