namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// One row of a document's tax summary: tax code, rate, taxable amount and tax.
    /// </summary>
    public class ResumoIva
    {
        public string Codigo { get; set; }
        public string Taxa { get; set; }
        public decimal Incidencia { get; set; }
        public decimal Valor { get; set; }
    }
}
