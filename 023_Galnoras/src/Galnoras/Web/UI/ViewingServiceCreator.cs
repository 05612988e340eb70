/*
 * Builds the editing service used for document viewing from one of three storage setups. Both
 * public overloads feed the private one: the first reads configuration from the helper and web
 * application state, the second takes explicit cloud credentials. The private overload either
 * wraps a custom provider in adapters, uses local storage, or builds a service from a provider
 * type and a settings table. In that last case the table's temporary folders are placed under the
 * logs path computed in the constructor.
 */
using System.Collections;
using System.Web;
using Galnoras.Common;
using Galnoras.Assemblers;
using Galnoras.Engine.Viewing;
using Galnoras.Storage;

// ReSharper disable once CheckNamespace

namespace Galnoras.Web.UI
{
    public class ViewingServiceCreator : IViewingServiceCreator
    {
        private readonly string _rootStoragePath;
        private readonly string _logsPath;
        private readonly IHelper _helper;

        public ViewingServiceCreator()
        {
            var rootPathFinder = new RootPathFinder();
            _rootStoragePath = rootPathFinder.GetRootStoragePath();
            // The logs path is the root storage path joined with a configured temporary folder
            // name and "logs". Every per-bucket temporary directory is placed beneath it.
            _logsPath = System.IO.Path.Combine(_rootStoragePath, R.Config.files.temporary, "logs");

            _helper = new Helper();
        }

        /// <summary>
        /// When the helper supplies a custom provider, the settings stay null and the type stays
        /// Local. Neither is used then, because a non-null provider always takes the adapter
        /// branch.
        /// </summary>
        public IEditingService GetViewingService(string rootStoragePath, string workingFolder = null)
        {
            var storageProvider = _helper.GetCustomStorageProvider();
            var defaultStorageProvider = _helper.GetCustomTempStorageProvider();

            var viewingStorageProvider = SupportedStorageProvider.Local;
            Hashtable customSettings = null;

            if (storageProvider == null)
            {
                viewingStorageProvider = _helper.GetStorageProvider();

                var ctx = HttpContext.Current;
                // Outside a web request there is no context, so a non-local provider type gets no
                // custom settings at all.
                if (ctx != null)
                {
                    var obj = ctx.Application[R.DOCVIEWER_CONTEXT_KEY_CUSTOM_CONFIG];
                    if (obj != null)
                    {
                        // The table is cloned because the private overload writes storage type,
                        // mode and temp directory keys into it. Without the copy, each call would
                        // change the application-wide configuration seen by later requests.
                        customSettings = (Hashtable)((Hashtable)obj).Clone();
                    }
                }
            }

            return GetViewingService(storageProvider, defaultStorageProvider, viewingStorageProvider, customSettings, rootStoragePath, workingFolder);
        }

        public IEditingService GetViewingService(SupportedStorageProvider storageProvider, string serviceHost, string apiKey, string apiSecretKey, string bucketName, string cacheBucketName, string rootStoragePath, string workingFolder = null)
        {
            var customSettings = new Hashtable
            {
                [R.SETTINGS_KEY_STORAGE_API_KEY] = apiKey,
                [R.SETTINGS_KEY_STORAGE_API_SECRET] = apiSecretKey,
                [R.SETTINGS_KEY_STORAGE_BUCKET_NAME] = bucketName,
                [R.SETTINGS_KEY_API_SERVICE_HOST] = serviceHost,
                [R.SETTINGS_KEY_TEMP_DIRECTORY] = _logsPath,
                [R.SETTINGS_KEY_CACHE_BUCKET_NAME] = cacheBucketName,
            };

            // Both providers are null, so this always reaches the provider-type switch, and a
            // Local type ignores the credentials. The temp directory set above is replaced there
            // by a subfolder named after the bucket.
            return GetViewingService(null, null, storageProvider, customSettings, rootStoragePath, workingFolder);
        }

        private IEditingService GetViewingService(IStorageProvider storageProvider, IStorageProvider defaultStorageProvider, SupportedStorageProvider viewingProvider, Hashtable customSettings, string rootPath, string workFolder)
        {
            IEditingService service;

            if (storageProvider == null)
            {
                switch (viewingProvider)
                {
                    case (SupportedStorageProvider.Local):
                        {
                            service = new EditingService(rootPath, workFolder);
                            break;
                        }
                    default:
                        {
                            object obj = null, obj2 = null;
                            string cacheBucketName = null, bucketName = null;
                            
                            if (customSettings != null)
                            {
                                customSettings[R.SETTINGS_KEY_STORAGE_TYPE] = StorageType.Individual;
                                customSettings[R.SETTINGS_KEY_FILE_STORAGE_MODE] = FileStorageMode.Overwriting;

                                customSettings[R.SETTINGS_KEY_STORAGE_TYPE] = StorageType.Individual;
                                customSettings[R.SETTINGS_KEY_FILE_STORAGE_MODE] = FileStorageMode.Overwriting;

                                obj = customSettings[R.SETTINGS_KEY_STORAGE_BUCKET_NAME];
                                if (obj != null)
                                {
                                    bucketName = (string)obj;
                                }

                                obj2 = customSettings[R.SETTINGS_KEY_CACHE_BUCKET_NAME];
                                if (obj2 != null)
                                {
                                    cacheBucketName = (string)obj2;
                                    // Example: cache bucket "thumbs" gives the logs path joined
                                    // with "thumbs".
                                    customSettings[R.SETTINGS_KEY_CACHE_TEMP_DIRECTORY] = System.IO.Path.Combine(_logsPath, cacheBucketName);
                                }

                                customSettings[R.SETTINGS_KEY_TEMP_DIRECTORY] = System.IO.Path.Combine(_logsPath, bucketName);
                            }

                            // The working folder is not passed on this branch, and the cache
                            // bucket name stays null when the settings lack it.
                            service = new EditingService(rootPath, viewingProvider, customSettings, cacheBucketName);
                            break;
                        }
                }

            }
            else
            {
                // The temp provider serves as the cache store, and both providers are seen through
                // the same file storage interface.
                IFileStorage storage = new FileStorageAdapter(storageProvider);
                IFileStorage cacheStorage = new FileStorageAdapter(defaultStorageProvider);
                service = new EditingService(rootPath, storage, workFolder, cacheStorage);
            }

            return service;
        }
    }
}
