// Stand-in for MEFedMVVM.ViewModelLocator.ViewModelRepository and ExportViewModelAttribute (MEFedMVVM library).
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Cinch;

namespace MEFedMVVM.ViewModelLocator
{
    /// <summary>
    /// Exports a view model under its name: Container.GetExportedValue&lt;T&gt;(name).
    /// </summary>
    public class ExportViewModelAttribute : ExportAttribute
    {
        public ExportViewModelAttribute(string name)
            : base(name)
        {
        }
    }

    public sealed class ViewModelRepository
    {
        private static readonly ViewModelRepository instance = new ViewModelRepository();
        private readonly ViewModelResolver resolver = new ViewModelResolver();

        public static ViewModelRepository Instance
        {
            get { return instance; }
        }

        public ViewModelResolver Resolver
        {
            get { return resolver; }
        }
    }

    /// <summary>
    /// Holds the MEF container the services and view models come from.
    /// </summary>
    public sealed class ViewModelResolver
    {
        private readonly object syncRoot = new object();
        private CompositionContainer container;

        /// <summary>
        /// Built by Initialize.
        /// </summary>
        public CompositionContainer Container
        {
            get
            {
                lock (syncRoot)
                {
                    return container;
                }
            }
        }

        /// <summary>
        /// Replaces the container by one over the parts of the given assemblies and of the Cinch
        /// services (message box, file dialogs, popup windows).
        /// </summary>
        public void Initialize(params Assembly[] assemblies)
        {
            var catalog = new AggregateCatalog(assemblies.Concat(new[] { typeof(IMessageBoxService).Assembly })
                .Distinct().Select(a => new AssemblyCatalog(a)));
            lock (syncRoot)
            {
                container = new CompositionContainer(catalog, true);
            }
        }
    }
}
