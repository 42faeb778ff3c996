/*
 * Process-wide holder for Cinch UI services taken from the MEFedMVVM container of the
 * ViewModelRepository. The constructor resolves the message box, open-file and save-file services
 * at once. The UI visualizer service is resolved on first read, and each getter repeats the lookup
 * while its field is null. The instance is created with double-checked locking, so the container
 * must be ready before Instance is first read. MainWindow is a plain settable reference kept
 * alongside the services.
 */
using System;
using System.Windows;
using Cinch;
using MEFedMVVM.ViewModelLocator;

namespace IXDETO.SAFTAnalyserLite.Services {
    public class ServiceResolver {
        private static volatile ServiceResolver instance;
        private static object syncRoot = new Object();

        /// <summary>
        /// Runs once, inside the lock in Instance.
        /// </summary>
        private ServiceResolver() {
            MessageBoxService = ViewModelRepository.Instance.Resolver.Container.GetExport<IMessageBoxService>().Value;
            OpenFileService = ViewModelRepository.Instance.Resolver.Container.GetExport<IOpenFileService>().Value;
            SaveFileService = ViewModelRepository.Instance.Resolver.Container.GetExport<ISaveFileService>().Value;
        }

        public static ServiceResolver Instance {
            get {
                if (instance == null) {
                    lock (syncRoot) {
                        if (instance == null)
                            instance = new ServiceResolver();
                    }
                }

                return instance;
            }
        }

        private IMessageBoxService messageBoxService;
        public IMessageBoxService MessageBoxService {
            get {
                // Reached only if the export's Value was null, since the constructor already
                // filled this field.
                if (messageBoxService == null) {
                    messageBoxService = GetService<IMessageBoxService>();
                }

                return messageBoxService;
            }
            private set { messageBoxService = value; }
        }

        private IOpenFileService openFileService;
        public IOpenFileService OpenFileService {
            get {
                if (openFileService == null) {
                    openFileService = GetService<IOpenFileService>();
                }

                return openFileService;
            }
            private set { openFileService = value; }
        }

        private ISaveFileService saveFileService;
        public ISaveFileService SaveFileService {
            get {
                if (saveFileService == null) {
                    saveFileService = GetService<ISaveFileService>();
                }

                return saveFileService;
            }
            private set { saveFileService = value; }
        }

        /// <summary>
        /// Not set in the constructor, so the first read does the container lookup.
        /// </summary>
        private IUIVisualizerService uiVisualizerService;
        public IUIVisualizerService UIVisualizerService {
            get {
                if (uiVisualizerService == null) {
                    uiVisualizerService = GetService<IUIVisualizerService>();
                }

                return uiVisualizerService;
            }
            private set { uiVisualizerService = value; }
        }

        /// <summary>
        /// Each call queries the container again; the properties keep the result in their fields.
        /// </summary>
        private T GetService<T>() {
            return ViewModelRepository.Instance.Resolver.Container.GetExport<T>().Value;
        }

        public Window MainWindow { get; set; }
    }
}
