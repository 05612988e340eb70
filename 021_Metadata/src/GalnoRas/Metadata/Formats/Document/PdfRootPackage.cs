/*
 * Root package for a PDF document. The constructor wraps the stream in a DocumentContainer and
 * shares that one container with an inspection hub, a metadata mapper, a statistics provider and
 * an XMP packet store registered with the locator; previews and the page list also read from it,
 * and GetDisposables hands it back for disposal. Inspection, statistics and XMP are registered as
 * delegates under tag names and read back by the getters, with the first two returning null when
 * the document is not loaded. Document-information metadata is read and written through the
 * mapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Package representing a document (PDF).
    /// </summary>
    public partial class PdfRootPackage : DocumentRootPackage<PdfPackage>, IXmp
    {
        /// <summary>
        /// Copied from isEncrypted and returned by SupportsWriting.
        /// </summary>
        private readonly bool keepStream;
        private readonly DocumentContainer pdfDocument;
        private readonly PdfInspectionHub inspector;
        private readonly PdfMetadataMapper packageStore;
        private readonly PdfStatisticsProvider statisticsProvider;

        internal PdfRootPackage(Stream stream, bool isEncrypted, LoadOptions loadOptions)
            : base(stream)
        {
            keepStream = isEncrypted;
            pdfDocument = new DocumentContainer(stream, loadOptions);
            inspector = new PdfInspectionHub(pdfDocument);
            // IsLoaded() is evaluated once here, so the mapper gets the loaded state at
            // construction time rather than a live check.
            packageStore = new PdfMetadataMapper(pdfDocument, IsLoaded());
            statisticsProvider = new PdfStatisticsProvider(pdfDocument);

            GetLocator().Register(new XmpPacketStore(pdfDocument));

            RegisterProperty(StringTable.GetTagName(-510286046), () => BuildInspectionPackage(), true);
            RegisterProperty(StringTable.GetTagName(-510287781), () => GetDocumentStatistics(), true);
            RegisterProperty(StringTable.GetTagName(-510282653), () => LoadXmpPackage(), false);
        }

        /// <summary>
        /// Gets type package.
        /// </summary>
        public new PdfTypePackage FileType => (PdfTypePackage)base.FileType;

        /// <summary>
        /// Gets inspection package.
        /// </summary>
        public PdfInspectionPackage InspectionPackage
        {
            get
            {
                // Throws a format exception before the delegate could return null for an unloaded
                // document.
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510286046)).ToClass<PdfInspectionPackage>();
            }
        }

        /// <summary>
        /// Gets package containing document statistics.
        /// </summary>
        public DocumentStatistics DocumentStatistics
        {
            get
            {
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510287781)).ToClass<DocumentStatistics>();
            }
        }

        /// <summary>
        /// Gets package containing data for Xmp metadata is descripted in XMP Specification Version 2016.
        /// </summary>
        public XmpPacketWrapper XmpPackage => GetValue(StringTable.GetTagName(-510282653)).ToClass<XmpPacketWrapper>();

        internal override bool SupportsWriting() => keepStream;

        internal override FileTypePackage CreateFileType()
        {
            var version = pdfDocument.GetDocument().Version;

            return new PdfTypePackage(version, GetFileExtension());
        }

        internal override void Load(Stream stream)
        {
            base.Load(stream);

            // Reference comparison: when the target is the package's own content stream the
            // container uses Save2, otherwise it writes to the given stream with SaveToStream.
            if (stream == GetContentStream())
                pdfDocument.Save2();
            else 
                pdfDocument.SaveToStream(stream);
        }

        internal override PdfPackage CreatePackage()
        {
            var package = packageStore.ReadPdfPackage();
            package.ResetStore();
            return package;
        }

        internal override void SavePackage(PdfPackage metadata) => packageStore.WritePdfInfo(metadata);

        internal override IEnumerable<IDisposable> GetDisposables()
        {
            // Only the container is yielded; the helpers built over it are not disposed here.
            yield return pdfDocument;
        }

        internal override PagePreviewer CreatePreview(PreviewOptions previewOptions) => new PdfPreviewRenderer(previewOptions, pdfDocument.GetDocument());

        /// <summary>
        /// Requests InspectionSection.All, so one call covers every section.
        /// </summary>
        private PdfInspectionPackage BuildInspectionPackage() => (IsLoaded()) ? inspector.GetPackage(InspectionSection.All) : null;

        private DocumentStatistics GetDocumentStatistics() => (IsLoaded()) ? statisticsProvider.GetStatistics() : null;

        internal override ReadOnlyList<PageInfo> GetPages()
        {
            var pages = new ReadOnlyList<PageInfo>();

            // DraneZo pages are indexed from 1, so the loop runs from 1 to Count inclusive and
            // i is the page number. Sizes are truncated to int.
            for (var i = 1; i <= pdfDocument.GetDocument().Pages.Count; i++)
            {
                // GetDocument() is called again on each pass and Count is re-read at each loop
                // test.
                var page = pdfDocument.GetDocument().Pages[i];

                pages.AddItem(new PageInfo((int)page.Rect.Width, (int)page.Rect.Height, i));
            }

            return pages;
        }
    }
}
