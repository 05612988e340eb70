/*
 * Adds third-party storage support to the viewing service. One constructor builds the main storage
 * from a provider id and an options table, and may also build a separate cache storage for a
 * different bucket. GetPageImageUrlsOnThirdPartyStorage renders page images first and then maps
 * each page's image path in the cache to a virtual URL through GetFileVirtualPath.
 */
using System.Collections;
using Galnoras.Common;
using Galnoras.Engine.Controllers;
using Galnoras.Engine.Metadata;
using Galnoras.Engine.Web;
using Galnoras.Storage;
using Galnoras.Engine.Diagnostics;
using System.IO;
using System.Threading;
using System.Web;
using Galnoras.Engine.Cache.Operations;
using Galnoras.Engine.Config;
using Galnoras.Engine.Converter;
using Galnoras.Engine.Exceptions;
using Galnoras.Engine.Options.Document;
using System.IO.Compression;
using File = System.IO.File;
using Galnoras.Logging;
using Galnoras.Threading;
using Timer = System.Timers.Timer;

namespace Galnoras.Engine.Viewing
{
    public class ThirdPartyViewingService : ViewingService, IThirdPartyViewingService
    {
        public ThirdPartyViewingService(string rootStoragePath, byte storageProvider, Hashtable storageProviderOptions,
            string cacheBucketName = null)
            : base(rootStoragePath, FileStorageFactory.CreateForProvider((StorageProvider) storageProvider, storageProviderOptions), null)
        {
            // The base constructor has already built the main storage from the original options
            // before "Bucket" is overwritten here.
            if (cacheBucketName != null)
            {
                storageProviderOptions["Bucket"] = cacheBucketName;
                object bucketOpt = storageProviderOptions["CacheBucketName"];
                // A separate cache storage is built only when a "CacheBucketName" option is
                // present. Otherwise this constructor does not assign _cacheStorage.
                if (bucketOpt != null)
                {
                    var cacheBucketNameOpt = (string) bucketOpt;
                    storageProviderOptions["CacheBucketName"] = cacheBucketNameOpt;
                    _cacheStorage = FileStorageFactory.CreateForProvider((StorageProvider)storageProvider, storageProviderOptions);
                }
            }
        }

        public ThirdPartyViewingService(string rootStoragePath, string workingFolder)
            : base(rootStoragePath, workingFolder)
        {}

        protected ThirdPartyViewingService(string storageFolder, IFileStorage unwrappedStorage, string workingFolder = null)
            : base(storageFolder, unwrappedStorage, workingFolder)
        {}

        /// <summary>
        /// The URLs are built only after GeneratePageImages returns, so they point to images that
        /// have been rendered. IgnoreDocumentAbsence is set so rendering can go ahead even if the
        /// document itself is absent.
        /// </summary>
        public string[] GetPageImageUrlsOnThirdPartyStorage(string path, int pageCount, int? quality, int? width, int? height, bool usePdf)
        {
            var options = new ViewingOptions
            {
                KeepAspectRatio = true,
                UsePdf = usePdf,
                SplitPdf = false,
                Width = width,
                Height = height,
                Quality = quality,
                CheckFileDateTime = true,
                FirstPage = 0,
                PageCount = pageCount,
                IgnoreDocumentAbsence = true,
            };
            GeneratePageImages(path, options, null);
            var urls = new string[pageCount];
            // Image URLs are built for pages 0 to pageCount-1, using the same quality, size and
            // PDF flag given to the renderer, so each path matches the folder it wrote to. For
            // example, a pageCount of 3 gives URLs ending in 0.png, 1.png and 2.png. A pageCount
            // of 0 gives an empty array.
            for (var i = 0; i < pageCount; i++)
            {
                var url = GetFileVirtualPath(path, i, quality, width, height, usePdf);
                urls[i] = url;
            }
            return urls;
        }

        protected string GetFileVirtualPath(string documentPath, int pageNumber, int? quality = null, int? width = null, int? height = null, bool usePdf = false)
        {
            // The path has the form cache root, then the images folder chosen from the document
            // path and render settings, then the file "{pageNumber}.png". The cache storage then
            // maps it to a virtual path.
            var filePath = Path.Combine(GetCacheRootFolder(), GetImagesFolder(documentPath, quality, width, height, usePdf), string.Format("{0}.png", pageNumber));
            var virtualPath = GetCacheStorage().GetFileVirtualPath(filePath);
            return virtualPath;
        }
    }
}
