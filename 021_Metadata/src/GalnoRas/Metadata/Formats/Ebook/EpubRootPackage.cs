/*
 * Root EPUB package that exposes an EpubPackage and a DublinCorePackage as registered properties,
 * each built by its own EpubPackageFile reader over the content stream. Load writes back only
 * whichever of the two are initialized. Page previews and page sizes come from a DraneZo document
 * that EnsureDocumentLoaded opens once and keeps in pdfDocument, which is also handed out for
 * release.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Ebook;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.DublinCore;

namespace GalnoRas.Metadata.Formats.Ebook
{
    /// <summary>
    /// Provides access to EPUB format root package.
    /// </summary>
    public class EpubRootPackage : RootMetadataPackage, IDublinCore
    {
        /// <summary>
        /// Null until the first preview or page query. It is shared by CreatePreview,
        /// GetPageProperties and GetSpecificResourcesToRelease.
        /// </summary>
        private DraneZo.Document pdfDocument;

        internal EpubRootPackage(Stream stream)
            : base(stream)
        {
            // Registers the factory methods under the same keys that the two getters below read
            // through.
            RegisterProperty(StringTable.GetTagName(-510290454), CreateDublinCorePackage, true);
            RegisterProperty(StringTable.GetTagName(-510295042), CreateEpubPackage, true);
        }

        public EpubPackage EpubPackage => GetValue(StringTable.GetTagName(-510295042)).ToClass<EpubPackage>();

        public DublinCorePackage DublinCorePackage => GetValue(StringTable.GetTagName(-510290454)).ToClass<DublinCorePackage>();

        internal override void Load(Stream stream)
        {
            EpubPackageFile writer = new EpubPackageFile(stream);

            // Only packages that the property map reports as initialized are written; a package
            // never initialized is not passed to the writer.
            if (GetPropertyMap().IsInitialized(StringTable.GetTagName(-510295042)))
                writer.WritePackage(EpubPackage);

            if (GetPropertyMap().IsInitialized(StringTable.GetTagName(-510290454)))
                writer.WriteDublinCore(DublinCorePackage);
        }

        internal override PagePreviewer CreatePreview(PreviewOptions options)
        {
            EnsureDocumentLoaded();
            return new PdfPreviewRenderer(options, pdfDocument);
        }

        internal override ReadOnlyList<PageInfo> GetPageProperties()
        {
            EnsureDocumentLoaded();
            ReadOnlyList<PageInfo> pages = new ReadOnlyList<PageInfo>();

            // DraneZo page collections are 1-based, so the loop runs from 1 to Count inclusive.
            // The index is also the page number passed to PageInfo.
            for (int i = 1; i <= pdfDocument.Pages.Count; i++)
            {
                DraneZo.Page page = pdfDocument.Pages[i];
                // Width and height are cast to int, which drops the fraction: a 595.3 by 841.9
                // page becomes 595 by 841.
                pages.AddItem(new PageInfo((int)page.Rect.Width, (int)page.Rect.Height, i));
            }

            return pages;
        }

        internal override FileTypePackage GetFileType()
        {
            return new FileTypePackage(FileFormat.Epub, StringTable.GetTagName(-510290895), GetFileExtension());
        }

        internal override IEnumerable<IDisposable> GetSpecificResourcesToRelease()
        {
            // Yields the field as it stands, which is still null if no preview or page query ever
            // ran.
            yield return pdfDocument;
        }

        private EpubPackage CreateEpubPackage()
        {
            EpubPackageFile reader = new EpubPackageFile(GetContentStream());
            EpubPackage package = reader.ReadPackage2();

            // When IsLoaded returns false, the cover entry is removed from the freshly read
            // package. This is the same key that EpubPackage exposes as ImageCover. Contains is
            // checked first so that RemoveValue only sees a key that exists.
            if (!IsLoaded())
            {
                if (package.Contains(StringTable.GetTagName(-510290799)))
                    package.RemoveValue(StringTable.GetTagName(-510290799));
            }

            return package;
        }

        private DublinCorePackage CreateDublinCorePackage()
        {
            EpubPackageFile reader = new EpubPackageFile(GetContentStream());
            return reader.ReadDublinCore();
        }

        private void EnsureDocumentLoaded()
        {
            // The null check means the document is loaded once, and every later preview or page
            // query reuses the same instance.
            if (pdfDocument == null)
                pdfDocument = DocumentContainer.LoadDocument(GetContentStream());
        }
    }
}
