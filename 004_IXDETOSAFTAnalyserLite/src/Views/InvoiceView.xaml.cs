namespace IXDETO.SAFTAnalyserLite.Views
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for InvoiceView.xaml
   /// </summary>
   public partial class InvoiceView : UserControl
   {
      public InvoiceView()
      {
         // Loads the XAML; both grid fields stay null until this runs.
         InitializeComponent();
      }
   }
}
