/*
 * Reorders and rotates pages of a stored document on top of the viewing service's cached copy.
 * ReorderPage clears derived cache files and rendered images, ensures a cached copy of a PDF
 * exists, and then rewrites page order in that copy. RotatePage keeps a per-page angle in the
 * cached annotation JSON and returns the new angle. Both methods find their cache folder by
 * combining the document path with GetModificationTimeString, and both hold an InterProcessLock
 * while they change files.
 */
using Galnoras.Common;
using Galnoras.Engine.Cache.Operations;
using Galnoras.Engine.Converter;
using System.IO;
using Galnoras.Engine.Documents.Utils;
using Galnoras.Engine.Web;
using Galnoras.Storage;
using Galnoras.Logging;
using Galnoras.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using File = System.IO.File;

namespace Galnoras.Engine.Viewing
{
    public class EditingService : ThirdPartyViewingService, IEditingService
    {

        public EditingService(string storageFolder, string workingFolder = null) 
            : base(storageFolder, workingFolder)
        {}

        public EditingService(string rootStoragePath, byte storageProvider, Hashtable storageProviderOptions,
            string cacheBucketName)
            : base(rootStoragePath, storageProvider, storageProviderOptions, cacheBucketName)
        {
        }

        public EditingService(string storageFolder, IFileStorage unwrappedStorage, string workingFolder = null)
            : base(storageFolder, unwrappedStorage, workingFolder)
        {
        }

        /// <summary>
        /// The lock is taken on the mapped original document path, so concurrent reorders of the
        /// same document run one at a time, even across processes.
        /// </summary>
        public void ReorderPage(string filePath, int oldPosition, int newPosition)
        {
            var types = GetDocumentTypes(filePath);
            var outerCachedFileFolder =
                Path.Combine(filePath, GetModificationTimeString(filePath, true, true));

            var outerFilePath = Path.Combine(outerCachedFileFolder, FileName);

            var outerCachedFileFolderPath = _tempStorage.MapFilePath(outerCachedFileFolder);
            string insideFileFolderPath = _tempStorage.MapFilePath(outerFilePath);
            var documentPath = UnwrappedStorage.MapFilePath(filePath);
            using (new InterProcessLock(documentPath))
            {
                // Every file in the cache folder except the cached document itself is deleted,
                // along with all subfolders, because data derived from the old page order no
                // longer matches.
                var dirInfo = new DirectoryInfo(outerCachedFileFolderPath);
                foreach (var file in dirInfo.GetFiles())
                {
                    if (file.Name != FileName)
                    {
                        file.Delete();
                    }
                }

                foreach (var directory in dirInfo.GetDirectories())
                {
                    directory.Delete(true);
                }

                // Page images rendered under the images root for this document are removed so that
                // later views render them again in the new order.
                IFileStorage imageStorage = new LocalFileStorage(Path.Combine(this._storageFolder, ViewingService.ImagesRootFolder), null);
                if (imageStorage.FolderExists(filePath))
                {
                    imageStorage.DeleteFolder(filePath);
                }

                if (types != null)
                {
                    // The document is copied into the cache only when one of its types is Pdf and
                    // no cached copy exists yet, so an earlier reordered copy is kept and
                    // reordered again.
                    if (types.Any(a => a == DocumentType.Pdf) && !_tempStorage.FileExists(outerFilePath))
                    {
                        StorageMediator mediator = new StorageMediator(UnwrappedStorage, _tempStorage);
                        mediator.CopyFile(filePath, outerFilePath);
                    }
                }

                IPdfPageReorderer reorderer = new PdfPageReorderer();
                // Only the cached copy is reordered, and the original in UnwrappedStorage is left
                // as it was.
                reorderer.ReorderPage(insideFileFolderPath, oldPosition, newPosition);
            }
        }


        /// <summary>
        /// Returns the page's new angle in degrees, normalised into 0 to 359 for ordinary inputs.
        /// </summary>
        public int RotatePage(string filePath, int pageNumber, int rotationAmount)
        {
            int rotation;
            Dictionary<string, object> page;
            string annotationFile;
            Dictionary<string, object> data;
            var serializer =
                new JavaScriptSerializer { MaxJsonLength = 104857600 };

            string modificationAttribute = GetModificationTimeString(filePath, true, true);
            const string outerCachedFileFolder = Annotator.ANNOTATION_FOLDER;
            string cachedFileFolder = Path.Combine(filePath, modificationAttribute);
            string cachedFilePath = Path.Combine(cachedFileFolder,
                                                 Path.ChangeExtension(outerCachedFileFolder, Annotator.ANNOTATION_FILE_EXTENSION));
            annotationFile = _tempStorage.MapFilePath(cachedFilePath);
            string json;
            // The read, change and write all happen under one lock on the annotation file, so two
            // rotations at the same time cannot overwrite each other's angle.
            using (new InterProcessLock(annotationFile))
            {
                json = File.ReadAllText(annotationFile);
            data = serializer.Deserialize<Dictionary<string, object>>(json);

            const string pages = "pg";
            // When a "pg" list exists, pageNumber must be a valid index into it, or the ArrayList
            // indexer throws. When there is no list, a single new page entry is created whatever
            // pageNumber is.
            if (data.ContainsKey(pages))
            {
                var pgs = (ArrayList)data[pages];
                page = (Dictionary<string, object>)pgs[pageNumber];
            }
            else
            {
                var pgs = new ArrayList();
                data[pages] = pgs;
                page = new Dictionary<string, object>();
                pgs.Add(page);
            }
            const string rotateAngle = "RotateAngle";

            int angle = 0;
            if (page.ContainsKey(rotateAngle))
                angle = (int)page[rotateAngle];
            rotation = angle + rotationAmount;
            // For example, a stored angle of 270 plus 180 gives 450, which becomes 90.
            if (rotation >= 360)
                rotation = rotation % 360;
            // For example, 0 plus -90 gives -90; the remainder is -90, and adding 360 gives 270.
            if (rotation < 0)
            {
                rotation = rotation % 360;
                rotation = 360 + rotation;
            }
            page[rotateAngle] = rotation;
            string serializedJson = serializer.Serialize(data);
                File.WriteAllText(annotationFile, serializedJson);
            }

            return rotation;
        }
    }
}
