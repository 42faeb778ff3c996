/*
 * Backs the working documents pane. On SAFT_FILE_OPENED it shows the new model's work document
 * array as is. Selecting a document puts its lines in CurrentWorkDocumentLines for the detail
 * grid. ResetSaftFile clears the list, the selection and the lines before another file loads, and
 * each setter raises the change notification the views bind to.
 */
#region Imports

using Cinch;
using IXDETO.SAFTAnalyserLite.Model;
using IXDETO.SAFTAnalyserLite.ViewModels.Pane;
using MEFedMVVM.Common;

#endregion Imports

namespace IXDETO.SAFTAnalyserLite.ViewModels
{
    /// <summary>
    /// Lists the working documents of the open file and the selected document's lines.
    /// </summary>
    public class WorkingDocumentsViewModel : DocumentPartViewModel
    {
        public WorkingDocumentsViewModel()
            : base("Documentos conferência")
        {
            // There is no mediator registration in the designer, so no file reaches the pane
            // there.
            if (!Designer.IsInDesignMode)
            {
                Mediator.Instance.Register(this);
            }
        }

        internal override void ResetSaftFile()
        {
            WorkDocuments = null;
            CurrentWorkDocument = null;
            CurrentWorkDocumentLines = null;
        }

        [MediatorMessageSink("SAFT_FILE_OPENED")]
        private void LoadWorkingDocuments(AuditFile saft)
        {
            // A file without working documents leaves WorkDocuments at the null that ResetSaftFile
            // set.
            if (saft != null && saft.SourceDocuments != null && saft.SourceDocuments.WorkingDocuments != null)
                WorkDocuments = saft.SourceDocuments.WorkingDocuments.WorkDocument;
        }

        private SourceDocumentsWorkingDocumentsWorkDocument[] workDocuments;
        /// <summary>
        /// Holds the model's own array rather than a copy, so the pane and the model share the same
        /// document objects.
        /// </summary>
        public SourceDocumentsWorkingDocumentsWorkDocument[] WorkDocuments
        {
            get { return workDocuments; }
            set
            {
                workDocuments = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<WorkingDocumentsViewModel>(x => x.WorkDocuments));
            }
        }

        private SourceDocumentsWorkingDocumentsWorkDocument currentWorkDocument;
        public SourceDocumentsWorkingDocumentsWorkDocument CurrentWorkDocument
        {
            get { return currentWorkDocument; }
            set
            {
                currentWorkDocument = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<WorkingDocumentsViewModel>(x => x.CurrentWorkDocument));
                // A null selection keeps the previous lines, and ResetSaftFile clears them
                // separately. A document whose Line array is null empties the detail grid.
                if (currentWorkDocument != null)
                    CurrentWorkDocumentLines = currentWorkDocument.Line;
            }
        }

        private SourceDocumentsWorkingDocumentsWorkDocumentLine[] currentWorkDocumentLines;
        public SourceDocumentsWorkingDocumentsWorkDocumentLine[] CurrentWorkDocumentLines
        {
            get { return currentWorkDocumentLines; }
            set
            {
                currentWorkDocumentLines = value;
                NotifyPropertyChanged(ObservableHelper.CreateArgs<WorkingDocumentsViewModel>(x => x.CurrentWorkDocumentLines));
            }
        }
    }
}
