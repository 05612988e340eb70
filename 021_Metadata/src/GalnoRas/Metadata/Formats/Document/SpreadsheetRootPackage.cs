/*
 * Wraps a spreadsheet stream in one WorkbookLoader that the metadata converter, the inspection
 * factory and the statistics provider all read from. The constructor registers factory methods for
 * the inspection and statistics packages under tag keys that the matching getters later read.
 * Property packages come from the converter's ExtractPackage and go back through ApplyPackage.
 * WriteToStream then saves the whole loaded workbook into the output stream. Page info is built
 * from the visible worksheets only, with paper dimensions swapped for landscape sheets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents the root package with metadata of a spreadsheet.
    /// </summary>
    public partial class SpreadsheetRootPackage : DocumentRootPackage<SpreadsheetPackage>
    {
        /// <summary>
        /// This loader is the single shared source for every helper below, and it is the only
        /// object handed out for disposal.
        /// </summary>
        private readonly WorkbookLoader packageContext;
        private readonly SpreadsheetMetadataConverter packageFactory;
        private readonly InspectionFactory inspectionFactory;
        private readonly WorkbookStatisticsProvider statisticsFactory;

        internal SpreadsheetRootPackage(Stream data, ContextOptions contextOptions, LoadOptions loadOptions)
            : base(data)
        {
            this.packageContext = new WorkbookLoader(data, contextOptions, loadOptions);
            // IsReadable() is evaluated once here, so the converter keeps the flag from
            // construction time.
            this.packageFactory = new SpreadsheetMetadataConverter(packageContext, IsReadable());
            this.inspectionFactory = new InspectionFactory(packageContext);
            this.statisticsFactory = new WorkbookStatisticsProvider(packageContext);

            // These keys must match the ones that InspectionPackage and DocumentStatistics pass to
            // GetValue, or the getters will not find the registered factories.
            AddUpdatableFunc(StringTable.GetTagName(-510286046), new GalnoRas.Metadata.Common.Func<MetadataPackage>(CreateInspectionPackage), true);
            AddUpdatableFunc(StringTable.GetTagName(-510287781), new GalnoRas.Metadata.Common.Func<MetadataPackage>(CreateStatisticsPackage), true);
        }

        /// <summary>
        /// Gets the <see cref="SpreadsheetInspectionPackage" />.
        /// </summary>
        public SpreadsheetInspectionPackage InspectionPackage
        {
            get
            {
                // Unreadable documents raise a format exception here before the tag is looked up.
                ArgumentGuard.ThrowIfFalse(IsReadable(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510286046)).ToClass<SpreadsheetInspectionPackage>();
            }
        }

        /// <summary>
        /// Gets the <see cref="DocumentStatistics" />.
        /// </summary>
        public DocumentStatistics DocumentStatistics
        {
            get
            {
                ArgumentGuard.ThrowIfFalse(IsReadable(), ExceptionFactory2.CreateFormatException());
                return GetValue(StringTable.GetTagName(-510287781)).ToClass<DocumentStatistics>();
            }
        }

        /// <summary>
        /// Gets the information about file type.
        /// </summary>
        public SpreadsheetTypePackage FileType
        {
            // ReadFileType builds a SpreadsheetTypePackage, which is the type this cast expects.
            get { return (SpreadsheetTypePackage)base.FileType; }
        }

        internal override bool ContainsImages()
        {
            return packageContext.Options().ContainsImages();
        }

        internal override FileTypePackage ReadFileType()
        {
            var detector = new FormatDetector2(packageContext.Options());
            var resolver = new FileFormatNameResolver(packageContext.Options());
            // The resolver's format name, the detector's file type and the document password fill
            // the three constructor arguments in that order.
            return new SpreadsheetTypePackage(resolver.GetFormatName(), detector.GetFileType(), GetDocumentPassword());
        }

        #region Update

        internal override void WriteToStream(Stream result)
        {
            base.WriteToStream(result);
            // The workbook must be loaded before it can be saved.
            packageContext.EnsureLoaded();
            // Truncating first means that when the new output is shorter than what the stream held
            // before, none of the old bytes remain after it.
            result.SetLength(0);
            packageContext.SaveTo(result);
        }

        internal override SpreadsheetPackage CreatePackage()
        {
            SpreadsheetPackage package = packageFactory.ExtractPackage();
            package.ResetStore();
            return package;
        }

        internal override void SavePackage(SpreadsheetPackage package)
        {
            // Edits are written into the shared workbook, which WriteToStream later saves.
            packageFactory.ApplyPackage(package);
        }

        #endregion

        internal override IEnumerable<IDisposable> EnumerateDependentlyDisposable()
        {
            yield return packageContext;
        }

        internal override PagePreviewer GetPreviewGenerator(PreviewOptions previewOptions)
        {
            return new WorkbookPreviewRenderer(previewOptions, packageContext.GetDocument());
        }

        internal override ReadOnlyList<PageInfo> GetPages()
        {
            ReadOnlyList<PageInfo> spreadPageInfos = new ReadOnlyList<PageInfo>();
            // Hidden sheets are skipped, but the page number stays the sheet's position plus one.
            // For sheets that are visible, hidden and visible, the pages are numbered 1 and 3.
            for (int i = 0; i < packageContext.GetDocument().Worksheets.Count; i++)
            {
                var worksheet = packageContext.GetDocument().Worksheets[i];
                if (worksheet.IsVisible)
                {
                    Point2D dimentions = PaperSizeTable.GetPaperSize(worksheet.PageSetup.PaperSize);

                    if (worksheet.PageSetup.Orientation == Aspose.Cells.PageOrientationType.Landscape)
                    {
                        // Landscape swaps the width and height, so (a, b) becomes (b, a). Both
                        // values are then truncated to int.
                        dimentions = new Point2D(dimentions.GetY(), dimentions.GetX());
                    }
                    spreadPageInfos.AddItem(new PageInfo((int)dimentions.GetX(), (int)dimentions.GetY(), i + 1));
                }
            }
            return spreadPageInfos;
        }

        private SpreadsheetInspectionPackage CreateInspectionPackage()
        {
            // Returns null rather than throwing when the document is not readable.
            if (!IsReadable())
                return null;
            return inspectionFactory.CreateInspectionPackage(InspectionMode.Default);
        }

        private DocumentStatistics CreateStatisticsPackage()
        {
            if (!IsReadable())
                return null;
            return statisticsFactory.GetStatistics();
        }
    }
}
