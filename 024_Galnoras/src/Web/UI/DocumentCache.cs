/*
 * Drives a viewing service to pre-render a document's page images, two JavaScript descriptions and
 * its HTML, and sweeps old entries out of the processing folder, the cache and a folder under the
 * root storage path. Both public constructors chain to the private one, then build the viewing
 * service either from local paths or through a factory for a chosen storage provider.
 * GenerateImages keeps the caller's callback and a step label in fields that OnProgress reads, so
 * each report carries the current step. In RemoveOldEntries, whether a log file path is given
 * decides if per-item failures are logged and skipped or rethrown.
 */
using System;
using System.IO;
using System.Linq;
using Galnoras.Common;
using Galnoras.Engine.Viewing;
using Galnoras.Storage;

namespace Galnoras.Web.UI
{
    public class DocumentCache
    {
        #region Private Fields

        private readonly string _rootStoragePath;
        private readonly string _workingDirectoryPath;

        private readonly IApplicationPathFinder _applicationPathFinder;
        private readonly IRootPathFinder _rootPathFinder;
        private readonly IBoolProvider _licenseChecker;
        private readonly IViewingService _viewingService;
        private readonly IUrlsCreator _urlsCreator;
        private readonly IWatermarkedUrlBuilder _urlBuilder;
        private readonly IViewingServiceFactory _viewingServiceFactory;

        /// <summary>
        /// Set by each GenerateImages call and read by OnProgress; it stays in place until the next
        /// GenerateImages call replaces it.
        /// </summary>
        private System.Action<string, decimal> _progressCallback;
        private string _currentStep;
        private string _licensePath;
        private ILogger _logger;
        private string _logFilePath;

        #endregion

        #region Constructor

        /// <summary>
        /// Shared setup that both public constructors run first through this(); besides creating
        /// the URL, license, image and path helpers, it switches the configurator's flag on with
        /// SetEnabled(true) on every construction.
        /// </summary>
        private DocumentCache()
        {
            _urlsCreator = new UrlsCreator();
            _licenseChecker = new LicenseChecker();
            _urlBuilder = new PageImageService();
            _applicationPathFinder = new ApplicationPathFinder();
            IFlagToggle flagToggle = new ApplicationConfigurator();
            flagToggle.SetEnabled(true);
        }

        /// <summary>
        /// Local variant: the viewing service is built straight from the root and optional working
        /// directory paths, and the root path finder and viewing service factory fields stay null.
        /// </summary>
        public DocumentCache(string licensePath, string rootStoragePath, string workingDirectoryPath = null) : this()
        {
            _licensePath = licensePath;
            _rootStoragePath = rootStoragePath;
            _workingDirectoryPath = workingDirectoryPath;
            _viewingService = new ViewingService(_rootStoragePath, _workingDirectoryPath);
        }

        /// <summary>
        /// Remote variant: the factory builds a viewing service for the given provider, endpoint,
        /// credentials and buckets, and the same root path is also handed to a root path finder. A
        /// null working directory is passed through unchanged.
        /// </summary>
        public DocumentCache(string licensePath, SupportedStorageProvider storageProvider, string serviceHost, string apiKey, string apiSecretKey, string bucketName, string cacheBucketName, string rootStoragePath, string workingDirectoryPath = null) : this()
        {
            _licensePath = licensePath;
            _workingDirectoryPath = workingDirectoryPath;
            _rootStoragePath = rootStoragePath;
            _rootPathFinder = new RootPathFinder();
            _rootPathFinder.RootStoragePath = _rootStoragePath;
            _viewingServiceFactory = new ViewingServiceFactory();
            _viewingService = _viewingServiceFactory.CreateViewingService(storageProvider, serviceHost, apiKey, apiSecretKey, bucketName, cacheBucketName, rootStoragePath, workingDirectoryPath);
        }

        #endregion

        #region Localized Methods

        /// <summary>
        /// Handed to the viewing service as its progress callback; it pairs the numeric progress
        /// with whichever step label is current, and does nothing when GenerateImages was called
        /// without a callback.
        /// </summary>
        private void OnProgress(decimal progress)
        {
            if (_progressCallback != null)
            {
                _progressCallback(_currentStep, progress);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Only replaces the stored path; the license is checked again at the start of each
        /// GenerateImages or GenerateHtml call, so the new path applies from the next call on.
        /// </summary>
        public void SetLicensePath(string licensePath)
        {
            _licensePath = licensePath;
        }

        /// <summary>
        /// Runs three steps in order: page images, then the JavaScript description with both flags
        /// false, then again with the first flag true. The step label is changed before each step
        /// so progress reports name it. The license is checked once at the start and only limits
        /// the page-image step.
        /// </summary>
        public void GenerateImages(string documentPath, System.Action<string, decimal> progressCallback = null, int? width = null, int? quality = null)
        {
            bool isLicensed = _licenseChecker.IsReady(_licensePath);

            _progressCallback = progressCallback;
            _currentStep = ResourceStrings.GetString(-1961936942);
            ViewingOptions viewingOptions = new ViewingOptions
            {
                KeepAspectRatio = true,
                UsePdf = true,
                SplitPdf = false,
                Width = width,
                Quality = quality,
                CheckFileDateTime = true,
                ProgressCallback = OnProgress,
            };

            // Example: with a license that is not ready, FirstPage is 0 and PageCount is 2; with a
            // ready one both are left null.
            viewingOptions.FirstPage = !isLicensed ? 0 : (int?) null;
            viewingOptions.PageCount = !isLicensed ? 2 : (int?) null;

            ViewingOptions viewingOptions1 = viewingOptions;

            _viewingService.GeneratePageImages(documentPath, viewingOptions1);

            // The two description passes differ only in their first boolean argument; each reports
            // through OnProgress under its own step label.
            _currentStep = ResourceStrings.GetString(-1961938885);
            _viewingService.GenerateJavaScriptDescription(documentPath, false, false, OnProgress);

            _currentStep = ResourceStrings.GetString(-1961938921);
            _viewingService.GenerateJavaScriptDescription(documentPath, true, false, OnProgress);
        }

        /// <summary>
        /// The base URL is set on the application path finder before any URL is built. Two image
        /// URL templates come from the same resource string, the second with the extra argument
        /// false, and both go to the viewing service with the URL builder's BuildUrl passed as a
        /// delegate. As in GenerateImages, a license that is not ready passes first page 0 and
        /// count 2, otherwise null for both.
        /// </summary>
        public void GenerateHtml( string documentPath, string baseUrl, bool usePngImagesForHtmlBasedEngine)
        {
            bool isLicensed = _licenseChecker.IsReady(_licensePath);

            _applicationPathFinder.BaseUrl = baseUrl;
            string imageUrlTemplate = _urlsCreator.GetResourceForHtmlUrl(documentPath, ResourceStrings.GetString(-1961903199));
            string imageUrlTemplateForCut = _urlsCreator.GetResourceForHtmlUrl(documentPath, ResourceStrings.GetString(-1961903199), false);

            _viewingService.GenerateHtmlViaPdf(documentPath, _urlBuilder.BuildUrl, imageUrlTemplate, imageUrlTemplateForCut, !isLicensed ? 0 : (int?) null, !isLicensed ? 2 : (int?) null, usePngImagesForHtmlBasedEngine);
        }

        /// <summary>
        /// Delegates straight to the viewing service; unlike the generate methods, no license check
        /// is made here.
        /// </summary>
        public int GetPageCount(string documentPath)
        {
            int pageCount = _viewingService.GetPageCount(documentPath);

            return pageCount;
        }

        /// <summary>
        /// Prunes three places in order: the processing folder on local disk, then the cache root,
        /// then a subfolder of the root storage path only when that root exists as a directory.
        /// Example: with olderThan of 7 days, local files created more than 7 days before the
        /// current UTC time are removed.
        /// </summary>
        public void RemoveOldEntries(TimeSpan olderThan, string logFilePath = null)
        {
            // Stored so the helpers can decide whether to rethrow; the logger is rebuilt on every
            // call and the helpers write per-item messages to it even when the path is null.
            _logFilePath = logFilePath;
            _logger = new Logger(logFilePath);

            // remove old folders in the processing folder
            string processingFolderFullPath = _viewingService.GetProcessingFolderFullPath();
            string cacheRootFolder = _viewingService.GetCacheRootFolder();

            if (logFilePath != null)
            {
                _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938840), olderThan));
                _logger.LogMessage(ResourceStrings.GetString(-1961938768));
            }

            this.RemoveOldLocalEntries(processingFolderFullPath, olderThan);
            if (logFilePath != null)
            {
                _logger.LogMessage(ResourceStrings.GetString(-1961938698));
            }

            if (logFilePath != null)
            {
                _logger.LogMessage(ResourceStrings.GetString(-1961938627));
            }

            // A local-disk cache is mapped to a physical directory and walked with System.IO by
            // creation time; any other provider is walked recursively through the storage
            // interface by modification date.
            IFileStorage cacheStorage = _viewingService.GetCacheStorage();
            if (cacheStorage.Provider == StorageProvider.LocalDisk)
            {
                string physicalCacheRootFolder = cacheStorage.MapFilePath(cacheRootFolder);

                this.RemoveOldLocalEntries(physicalCacheRootFolder, olderThan);
            }
            else
            {
                this.RemoveOldStorageEntries(cacheRootFolder, olderThan);
            }

            if (logFilePath != null)
            {
                _logger.LogMessage(ResourceStrings.GetString(-1961938679));
            }

            // Only the root itself is tested here; RemoveOldLocalEntries separately does nothing
            // if the combined subfolder is missing.
            if (Directory.Exists(_rootStoragePath))
            {
                if (logFilePath != null)
                {
                    _logger.LogMessage(ResourceStrings.GetString(-1961938605));
                }

                string tempFolderPath = Path.Combine(_rootStoragePath, ResourceStrings.GetString(-1961903290), ResourceStrings.GetString(-1961945031));
                this.RemoveOldLocalEntries(tempFolderPath, olderThan);

                if (logFilePath != null)
                {
                    _logger.LogMessage(ResourceStrings.GetString(-1961938532));
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Deletes, under path and all its subfolders, files created before the cutoff, then old
        /// subfolders that are empty. A missing path does nothing. Example: at 12:00 UTC with
        /// olderThan of 2 hours the cutoff is 10:00, so a file created at 09:59 is deleted and one
        /// created at 10:00 is kept.
        /// </summary>
        private void RemoveOldLocalEntries(string path, TimeSpan olderThan)
        {
            DateTime dateTime = DateTime.UtcNow.Subtract(olderThan);

            if (Directory.Exists(path))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);

                // delete files
                foreach (FileInfo fileInfo in directoryInfo.GetFiles(ResourceStrings.GetString(-1961943392), SearchOption.AllDirectories))
                {
                    // Every file found is logged with its creation time before the age test,
                    // whether or not it is then deleted.
                    _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938459), Path.Combine(fileInfo.DirectoryName, fileInfo.Name), fileInfo.CreationTimeUtc));

                    try
                    {
                        // The existence recheck skips files already gone since the listing was
                        // taken, and the read-only flag is cleared first because FileInfo.Delete
                        // refuses read-only files.
                        if (fileInfo.CreationTimeUtc < dateTime && File.Exists(fileInfo.FullName))
                        {
                            fileInfo.IsReadOnly = false;
                            fileInfo.Delete();

                            _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938489), Path.Combine(fileInfo.DirectoryName, fileInfo.Name)));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Without a log file the failure propagates and ends the whole sweep; with
                        // one it is logged and the loop goes on to the next item.
                        if (_logFilePath == null)
                        {
                            throw;
                        }

                        _logger.LogException(ex);
                    }
                }

                // delete folders
                foreach (DirectoryInfo childDirectoryInfo in directoryInfo.GetDirectories(ResourceStrings.GetString(-1961943392), SearchOption.AllDirectories).Reverse())
                {
                    try
                    {
                        if (childDirectoryInfo.CreationTimeUtc < dateTime && Directory.Exists(childDirectoryInfo.FullName) && !childDirectoryInfo.EnumerateFileSystemInfos().Any())
                        {
                            childDirectoryInfo.Delete(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logFilePath == null)
                        {
                            throw;
                        }

                        _logger.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Storage-interface counterpart of RemoveOldLocalEntries, one folder level per call: files
        /// at this level modified before the cutoff are removed, then each subfolder is processed
        /// recursively and deleted if nothing is left in it. A folder's own date is not checked
        /// here, only whether it is empty.
        /// </summary>
        private void RemoveOldStorageEntries(string cacheRootFolder, TimeSpan olderThan)
        {
            IFileStorage fileStorage = _viewingService.GetCacheStorage();
            DateTime dateTime = DateTime.UtcNow.Subtract(olderThan);

            if (fileStorage.FolderExists(cacheRootFolder))
            {
                FileSystemEntity[] fileSystemEntities = fileStorage.ListEntities(cacheRootFolder);
                // Files and folders are split from one listing so every file at this level is
                // handled before any subfolder is entered.
                FileSystemEntity[] fileSystemEntities1 = fileSystemEntities.Where(entity => entity.IsDirectory).ToArray();
                FileSystemEntity[] fileSystemEntities2 = fileSystemEntities.Where(entity => !entity.IsDirectory).ToArray();

                foreach (FileSystemEntity fileSystemEntity in fileSystemEntities2)
                {
                    string path = Path.Combine(cacheRootFolder, fileSystemEntity.Name);

                    _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938459), path, fileSystemEntity.DateModified));

                    try
                    {
                        if (fileSystemEntity.DateModified < dateTime && fileStorage.FileExists(path))
                        {
                            fileStorage.RemoveFile(path);

                            _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938382), path));
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logFilePath == null)
                        {
                            throw;
                        }

                        _logger.LogException(ex);
                    }
                }

                foreach (FileSystemEntity fileSystemEntity in fileSystemEntities1)
                {
                    try
                    {
                        string path = Path.Combine(cacheRootFolder, fileSystemEntity.Name);

                        if (fileStorage.FolderExists(path))
                        {
                            // Recursing first means the folder is tested for emptiness only after
                            // its own old contents have been removed.
                            this.RemoveOldStorageEntries(path, olderThan);

                            if (!CollectionHelpers.AnyElements(fileStorage.ListEntities(path)))
                            {
                                fileStorage.DeleteFolder(path);

                                _logger.LogMessage(string.Format(ResourceStrings.GetString(-1961938382), path));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_logFilePath == null)
                        {
                            throw;
                        }

                        _logger.LogException(ex);
                    }
                }
            }
        }

        #endregion
    }
}
