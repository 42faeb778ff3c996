using System.Linq.Expressions;
using System.Windows;
using AvalonDock.Layout;
using Cinch;
using Extensions;
using IXDETO.SAFTAnalyserLite.DAL;
using IXDETO.SAFTAnalyserLite.DTO.AggregationOutput;
using IXDETO.SAFTAnalyserLite.DTO.Tools;
using IXDETO.SAFTAnalyserLite.Model.Base;
using IXDETO.SAFTAnalyserLite.Model.Messaging;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using Microsoft.Win32;
using Microsoft.Practices.ServiceLocation;
using IXDETO.SAFTAnalyserLite.DTO.Aggregation;
using IXDETO.SAFTAnalyserLite.DAL.Repositories;

namespace IXDETO.SAFTAnalyserLite.ViewModels.Tools
{
    /// <summary>
    /// Sections of the audit file a user can open. Members are numbered by position from zero, so
    /// inserting or reordering one renumbers every member after it.
    /// </summary>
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
