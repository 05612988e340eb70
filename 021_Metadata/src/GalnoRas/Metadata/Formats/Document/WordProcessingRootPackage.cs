/*
 * Loads a word processing document into a WordDocumentHolder and exposes its properties, Dublin
 * Core data, inspection results and statistics as custom packages, each registered under a tag
 * name with a factory method. Those factories return null until the root is loaded, and the public
 * getters for the three packages throw a format exception if called before loading. Saving runs
 * the base save, writes inspector comments back only if that package was created, then empties the
 * target stream and writes the whole document. Page sizes and previews are read from the same held
 * document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.DublinCore;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a word processing file format.
    /// </summary>
    public partial class WordProcessingRootPackage : DocumentRootPackage<WordProcessingPackage>, IDublinCore
    {
        /// <summary>
        /// The one holder is passed to the mapper, inspection log and statistics provider, so all
        /// of them read and write the same loaded document.
        /// </summary>
        private readonly WordDocumentHolder document;
        private readonly WordPropertyMapper packageFactory;
        private readonly InspectionLog inspectionService;
        private readonly DocumentStatisticsProvider2 statisticsService;

        internal WordProcessingRootPackage(Stream stream, LoadSettings info, LoadOptions loadOptions) 
            : base(stream)
        {
            document = new WordDocumentHolder(stream, info, loadOptions);
            // IsLoaded() is evaluated once here and passed as a bool, so the mapper keeps the load
            // state as it was at construction.
            packageFactory = new WordPropertyMapper(document, IsLoaded());
            inspectionService = new InspectionLog(document);
            statisticsService = new DocumentStatisticsProvider2(document);
            // Each package is registered with a factory delegate rather than a built object; the
            // factories below check IsLoaded() themselves.
            AddCustomPackage(StringTable.GetTagName(-510290454), CreateDublinCorePackage, true);
            AddCustomPackage(StringTable.GetTagName(-510286046), CreateInspectionPackage, true);
            AddCustomPackage(StringTable.GetTagName(-510287781), CreateDocumentStatistics, true);
        }

        #region Public properties

        /// <summary>
        /// Gets the specific file type information for this word processing file format.
        /// </summary>
        public new WordProcessingTypePackage FileType
        {
            get { return (WordProcessingTypePackage)base.FileType; } 
        }

        /// <summary>
        /// Gets the package containing Dublin Core metadata.
        /// </summary>
        public DublinCorePackage DublinCorePackage
        {
            get
            {
                // The same guard appears in the other two package getters: before loading they
                // throw instead of returning the null that the factory would give.
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510290454)).ToClass<DublinCorePackage>();
            }
        }

        /// <summary>
        /// Gets the package containing Inspector metadata.
        /// </summary>
        public WordProcessingInspectionPackage InspectionPackage
        {
            get
            {
                ArgumentGuard.ThrowIfFalse(IsLoaded(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510286046)).ToClass<WordProcessingInspectionPackage>();
            }
        }

        /// <summary>
        /// Gets the statistics package.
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
        /// Updates and uploads the document statistics values.
        /// </summary>
        public void UpdateDocumentStatistics()
        {
            // Each argument is null unless its tag name is already among the loaded packages, so
            // the statistics provider only touches packages that already exist.
            statisticsService.ReadStatistics(
                GetLoadedPackages().Contains(StringTable.GetTagName(-510285850)) ? DocumentProperties : null, 
                GetLoadedPackages().Contains(StringTable.GetTagName(-510287781)) ? DocumentStatistics : null);
        }
        #endregion

        #region Internal methods

        internal override bool CanSaveChanges()
        {
            // Changes can be saved only when the document's format info reports itself enabled.
            return document.GetFormatInfo().GetEnabled();
        }

        internal override FileTypePackage GetFileTypePackage()
        {
            // Both mappers read the same format info; the version mapper yields the
            // WordProcessingFormat stored in the type package.
            WordFormatMapper versionInfo = new WordFormatMapper(document.GetFormatInfo());
            LoadFormatExtensionMapper contentInfo = new LoadFormatExtensionMapper(document.GetFormatInfo());
            return new WordProcessingTypePackage(contentInfo.GetFileExtension(), versionInfo.ToWordFormat(),
                GetExtension());
        }

        internal override void SaveToStream(Stream stream)
        {
            base.SaveToStream(stream);
            // The inspection package is read only if it was already created, so saving does not
            // build it just to upload unchanged comments.
            if (GetLoadedPackages().Contains(StringTable.GetTagName(-510286046)))
            {
                inspectionService.UploadInspectors(InspectionPackage.Comments);
            }
            // The document must be fully loaded before it is written out.
            document.EnsureLoaded();
            // Truncating discards whatever the base save or the original content left in the
            // stream, so the document output does not overlap old bytes.
            stream.SetLength(0);
            document.SaveToStream(stream);
        }

        internal override WordProcessingPackage CreatePackage()
        {
            var props = packageFactory.ReadProperties();
            props.ResetStore();
            return props;
        }

        internal override void ApplyPackage(WordProcessingPackage properties)
        {
            bool uploaded = packageFactory.ApplyProperties(properties);
        }

        internal override IEnumerable<IDisposable> GetResourcesForDisposing()
        {
            // Only the root itself is listed for disposal.
            return new List<IDisposable>(1)
            {
                this
            };
        }

        internal override PagePreviewer CreatePreview(PreviewOptions options)
        {
            return new PreviewGenerator(options, document.GetDocument());
        }

        internal override ReadOnlyList<PageInfo> GetPageInfo()
        {
            var pageViews = new ReadOnlyList<PageInfo>();
            // The loop index is zero-based while PageInfo numbers pages from 1; sizes in points
            // are truncated to int, so 595.3 by 841.9 becomes 595 by 841.
            for (int i = 0; i < document.GetDocument().PageCount; i++)
            {
                SizeF pageBounds = document.GetDocument().GetPageInfo(i).SizeInPoints;
                pageViews.AddItem(new PageInfo((int) pageBounds.Width, (int) pageBounds.Height, i + 1));
            }
            return pageViews;
        }
        #endregion

        #region Private methods

        private DublinCorePackage CreateDublinCorePackage()
        {
            // Returns null when not loaded; the same pattern holds in the two factories below.
            if (IsLoaded())
            {
                return new DublinCoreReader().ReadDublinCore(this);
            }
            return null;
        }

        private WordProcessingInspectionPackage CreateInspectionPackage()
        {
            if (IsLoaded())
            {
                // InspectionIssue.None is passed as the issue argument when the inspectors are
                // read.
                return inspectionService.ReadInspectors(InspectionIssue.None);
            }
            return null;
        }

        private DocumentStatistics CreateDocumentStatistics()
        {
            if (IsLoaded())
            {
                return statisticsService.GetStatistics();
            }
            return null;
        }
        #endregion
    }
}
