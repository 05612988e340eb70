/*
 * Wraps a loaded PDF document for watermarking. The constructor opens the document through the
 * load options, builds the page collection and registers it as the watermarkable element
 * collection. Watermark requests take one of two paths: they are recorded as change records
 * through the shared transaction delivery, or WatermarkInternal dispatches them by option type to
 * per-page annotation, artifact or XObject additions. Saving, encryption, rasterization, preview
 * and disposal all use the same document object the constructor set, so they depend on
 * construction having completed. Image wrappers met during watermarking are kept in a list so that
 * one XObject resolves to one wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Pdf;
using GalnoRas.Watermark.Watermarks;
using Document = DraneZo.Document;
using XImage = DraneZo.XImage;

namespace GalnoRas.Watermark.Contents.Pdf
{
    /// <summary>
    /// Represents the document with the PDF format.
    /// </summary>
    public class PdfContent : Content, IPdfContent
    {
        #region Fields

        /// <summary>
        /// Kept from the constructor so the Watermark overloads record changes through the same
        /// delivery that the base class received.
        /// </summary>
        readonly Delivery<ChangeType> transactionDelivery;
        /// <summary>
        /// Registry of image wrappers filled by AddWatermarkableImage and searched by
        /// GetWatermarkableImage; it starts empty, is only appended to, and skips duplicates.
        /// </summary>
        readonly IList<PdfWatermarkableImage> xobjects = new List<PdfWatermarkableImage>();
        /// <summary>
        /// Stays null until Attachments is first read.
        /// </summary>
        PdfAttachmentCollection attachmentCollection;
        PdfPageCollection pageCollection;
        PdfPageMarginType pageMarginType;
        Document document;

        #endregion

        #region Initialization

        /// <summary>
        /// Order matters here: the document must exist before the page collection wraps its Pages,
        /// and that collection must exist before it is handed over as the watermarkable elements. A
        /// wrong password throws from CreateDocument, so no page collection is built.
        /// </summary>
        internal PdfContent(Resource resource, Delivery<ChangeType> transactionDelivery, PdfLoadOptions loadOptions, WatermarkerSettings settings)
            : base(resource, transactionDelivery, loadOptions, settings)
        {
            this.transactionDelivery = transactionDelivery;

            SetDocument(CreateDocument(loadOptions));
            SetPages(new PdfPageCollection(Document().Pages, transactionDelivery, this));
            InternalSetWatermarkableElementCollection(Pages);

            // The margin type defaults to TrimBox; callers may change it afterwards through the
            // property.
            PageMarginType = PdfPageMarginType.TrimBox;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a collection of <see cref="PdfPage"/>.
        /// </summary>
        public PdfPageCollection Pages { get { return pageCollection; } }
        void SetPages(PdfPageCollection watermarkableElementCollection)
        {
            this.pageCollection = watermarkableElementCollection;
        }

        /// <summary>
        /// Gets a collection of <see cref="PdfAttachment"/>.
        /// </summary>
        public PdfAttachmentCollection Attachments
        {
            get
            {
                // Lazy creation: the first access wraps the document's embedded files, and later
                // accesses return that same collection.
                if (this.attachmentCollection == null)
                {
                    this.attachmentCollection = new PdfAttachmentCollection(Document().EmbeddedFiles);
                }

                return this.attachmentCollection;
            }
        }

        /// <summary>
        /// Gets or sets page margins to be used in watermarking.
        /// </summary>
        public PdfPageMarginType PageMarginType { get { return pageMarginType; } set { pageMarginType = value; } }

        internal Document Document() { return document; }
        void SetDocument(Document document) { this.document = document; }
        #endregion

        #region Methods

        internal void Watermark(Watermark watermark)
        {
            // Only records a change of type Background through the delivery, passing null for the
            // options collection.
            transactionDelivery.SaveChanges(this, watermark, null, ChangeType.Background);
        }

        /// <summary>
        /// Wraps a single shared option that carries the background flag into an options
        /// collection, then records it as an OptionsUpdated change. For example, asBackground true
        /// yields one option with background set.
        /// </summary>
        internal void Watermark(Watermark watermark, bool asBackground)
        {
            SharedWatermarkOptions sharedWatermarkOptions = new SharedWatermarkOptions();
            sharedWatermarkOptions.SetBackground(asBackground);
            InternalWatermarkOptions[] setWatermarkOptions = { sharedWatermarkOptions };
            WatermarkOptions_Collection watermarkOptionsCollection = new WatermarkOptions_Collection(setWatermarkOptions);
            transactionDelivery.SaveChanges(this, watermark, watermarkOptionsCollection, ChangeType.OptionsUpdated);
        }

        /// <summary>
        /// Builds one PageInfo per page with 1-based numbers, so page index 0 becomes number 1 with
        /// that page's width and height. Any exception while reading pages or the base info is
        /// swallowed, and Deferred is returned instead.
        /// </summary>
        internal override IDocumentInfo GetDocumentInfoInternal()
        {
            try
            {
                var loadedPages = new List<PageInfo>(Pages.Count);
                for (int pageIndex = 0; pageIndex < Pages.Count; pageIndex++)
                {
                    loadedPages.Add(new PageInfo(pageIndex + 1, Pages[pageIndex].Width, Pages[pageIndex].Height));
                }

                // Passes along the base info, the false flag, the page count read from the
                // document, the file type and the page list.
                return new PdfDocumentInfo(base.GetDocumentInfoInternal(), false, Document().Pages.Count, File().FileType, loadedPages);
            }
            catch
            {
                return PdfDocumentInfo.Deferred;
            }
        }

        internal override FileType GetFileType()
        {
            return FileType.PDF;
        }

        /// <summary>
        /// Elements are validated before the document is saved, and the document is validated after
        /// saving.
        /// </summary>
        internal override void CommitChangesInternal()
        {
            ValidateWatermarkableElements();
            Document().Save();
            ValidateDocument();
        }

        /// <summary>
        /// Encrypts this (output) document with 40-bit RC4 algorithm using the same password for the user and the owner.
        /// </summary>
        /// <param name="password">The user's and owner's password for the PDF document.</param>
        public void Encrypt(string password)
        {
            // Uses the same password for user and owner and grants no permissions.
            Encrypt(password, password, PdfPermissions.None, PdfCryptoAlgorithm.RC4x40);
        }

        /// <summary>
        /// Encrypts this (output) document.
        /// </summary>
        /// <param name="userPassword">The user's password for the PDF document (null or empty string is accepted).</param>
        /// <param name="ownerPassword">The owner's password for the PDF document (null or empty string is accepted).</param>
        /// <param name="permissions">The user's access rights.</param>
        /// <param name="cryptoAlgorithm">The encryption algorithm.</param>
        public void Encrypt(string userPassword, string ownerPassword, PdfPermissions permissions, PdfCryptoAlgorithm cryptoAlgorithm)
        {
            // Null passwords become empty strings before reaching DraneZo.
            Document().Encrypt(userPassword ?? string.Empty, ownerPassword ?? string.Empty, permissions, cryptoAlgorithm);
        }

        /// <summary>
        /// Decrypts this (output) document.
        /// </summary>
        public void Decrypt()
        {
            Document().Decrypt();
        }

        /// <summary>
        /// Converts all pages of the document to a raster image format.
        /// </summary>
        /// <param name="horizontalResolution">Horizontal resolution, in dpi.</param>
        /// <param name="verticalResolution">Vertical resolution, in dpi.</param>
        /// <param name="imageFormat">Image format.</param>
        public void Rasterize(int horizontalResolution, int verticalResolution, PdfImageConversionFormat imageFormat)
        {
            // Each page rasterizes itself with the same resolutions and format; the cast requires
            // every entry to be a PdfPage.
            for (int i = 0; i < Pages.Count; i++)
            {
                ((PdfPage)Pages[i]).Rasterize(horizontalResolution, verticalResolution, imageFormat);
            }
        }

        /// <summary>
        /// Linear search that matches images with IsTheSameObject rather than reference equality.
        /// Wrappers whose image is null are skipped, and null is returned when nothing matches.
        /// </summary>
        internal PdfWatermarkableImage GetWatermarkableImage(XImage xobject)
        {
            PdfWatermarkableImage current = null, searched = null;
            foreach (PdfWatermarkableImage xobjectInfo in xobjects)
            {
                current = xobjectInfo;
                if (current.GetXImage() == null) 
                    continue;
                
                current = xobjectInfo;
                if (current.GetXImage().IsTheSameObject(xobject))
                {
                    searched = current;
                    break;
                }
            }

            return searched;
        }

        /// <summary>
        /// Contains uses the list's default equality, so a given wrapper is added only once.
        /// </summary>
        internal void AddWatermarkableImage(PdfWatermarkableImage watermarkableImage)
        {
            if (!this.xobjects.Contains(watermarkableImage))
            {
                this.xobjects.Add(watermarkableImage);
            }
        }

        /// <summary>
        /// The path and stream overloads without options forward a new PdfSaveOptions; the
        /// option-taking overloads write the document to the target.
        /// </summary>
        internal override void SaveChangesInternal(string targetPath)
        {
            SaveChangesInternal(targetPath, new PdfSaveOptions());
        }

        internal override void SaveChangesInternal(string targetPath, SaveOptions saveOptions)
        {
            Document().Save(targetPath);
        }

        internal override void SaveChangesInternal(Stream targetStream)
        {
            SaveChangesInternal(targetStream, new PdfSaveOptions());
        }

        internal override void SaveChangesInternal(Stream targetStream, SaveOptions saveOptions)
        {
            Document().Save(targetStream);
        }

        /// <summary>
        /// Adds one random watermark to every page, choosing per page with random.Next(0, 3). A
        /// result of 0 uses the two-argument AddWatermark with false, 1 uses the one-argument
        /// AddWatermark, and 2 uses AddWatermarkXObject. Afterwards the watermark is centered and
        /// recorded as a background options change.
        /// </summary>
        internal override void RefreshWatermarkableElements()
        {
            var randomWatermark = WatermarkFactory.CreateRandomWatermark();
            Random random = new Random();
            foreach (PdfPage page in Pages)
            {
                switch (random.Next(0, 3))
                {
                    case 0:
                        page.AddWatermark(randomWatermark, false);
                        break;
                    case 1:
                        page.AddWatermark(randomWatermark);
                        break;
                    default:
                        page.AddWatermarkXObject(randomWatermark);
                        break;
                }
            }
            randomWatermark.HorizontalAlignment = HorizontalAlignment.Center;
            randomWatermark.VerticalAlignment = VerticalAlignment.Center;

            Watermark(randomWatermark, true);
        }

        /// <summary>
        /// The document is disposed only on explicit disposal, and before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Document().Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Dispatches on the runtime type of the options: annotation, artifact and XObject options
        /// go to the matching private overload. Any other type, including null, falls through to
        /// the single-argument WatermarkInternal.
        /// </summary>
        internal override void WatermarkInternal(Watermark watermark, WatermarkOptions waterarkOptions)
        {
            var annotationWatermarkOptions = waterarkOptions as PdfAnnotationWatermarkOptions;
            var artifactWatermarkOptions = waterarkOptions as PdfArtifactWatermarkOptions;
            var xObjectWatermarkOptions = waterarkOptions as PdfXObjectWatermarkOptions;

            if (annotationWatermarkOptions != null)
            {
                Watermark(watermark, annotationWatermarkOptions);
            }
            else if (artifactWatermarkOptions != null)
            {
                Watermark(watermark, artifactWatermarkOptions);
            }
            else if (xObjectWatermarkOptions != null)
            {
                Watermark(watermark, xObjectWatermarkOptions);
            }
            else
            {
                WatermarkInternal(watermark);
            }
        }

        internal override void PreviewInternal(PreviewOptions previewOptions)
        {
            var options = previewOptions;
            // The previewer works directly on the loaded document object.
            new PdfWatermarkPreviewer(options, Document()).Preview();
        }

        void Watermark(Watermark watermark, PdfAnnotationWatermarkOptions options)
        {
            // PageIndex -1 adds an annotation watermark to every page. Any other
            // value is passed straight to the Pages indexer.
            if (options.PageIndex == -1)
            {
                foreach (PdfPage page in Pages)
                {
                    page.AddWatermark(watermark, options.PrintOnly);
                }
            }
            else
            {
                Pages[options.PageIndex].AddWatermark(watermark, options.PrintOnly);
            }
        }

        /// <summary>
        /// Uses the same -1 convention as the annotation overload, but adds through the
        /// one-argument AddWatermark.
        /// </summary>
        void Watermark(Watermark watermark, PdfArtifactWatermarkOptions options)
        {
            if (options.PageIndex == -1)
            {
                foreach (PdfPage page in Pages)
                {
                    page.AddWatermark(watermark);
                }
            }
            else
            {
                Pages[options.PageIndex].AddWatermark(watermark);
            }
        }

        /// <summary>
        /// Uses the same -1 convention, adding the watermark as an XObject.
        /// </summary>
        void Watermark(Watermark watermark, PdfXObjectWatermarkOptions options)
        {
            if (options.PageIndex == -1)
            {
                foreach (PdfPage page in Pages)
                {
                    page.AddWatermarkXObject(watermark);
                }
            }
            else
            {
                Pages[options.PageIndex].AddWatermarkXObject(watermark);
            }
        }

        /// <summary>
        /// A null or empty password uses the password-less factory call; otherwise the password is
        /// passed. A DraneZo password failure is logged as a warning with the library's message and
        /// rethrown as this library's InvalidPasswordException.
        /// </summary>
        Document CreateDocument(PdfLoadOptions loadOptions)
        {
            Document document;
            try
            {
                document = string.IsNullOrEmpty(loadOptions.Password) ? PdfDocumentFactory.CreateDocument(File().CreateInputDataHandler()) : PdfDocumentFactory.CreateDocument(File().CreateInputDataHandler(), loadOptions.Password);
            }
            catch (DraneZo.InvalidPasswordException ex)
            {
                WatermarkException exception = new InvalidPasswordException();
                GetLogger().LogWarning(exception, ex.Message);
                throw exception;
            }

            return document;
        }
        #endregion
    }
}
