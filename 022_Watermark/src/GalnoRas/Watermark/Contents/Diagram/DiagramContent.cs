/*
 * Loads a diagram document from the original stream and wraps its pages in a collection that
 * serves as the content container. It also records the detected file format and the matching save
 * format. Watermark requests enter through DoAddWatermark, which turns the options into a lock
 * policy and a placement. Most requests then go through AddPlacedWatermark to the shared content
 * context, while a request for one specific page goes straight to that page. Saving always writes
 * in the save format fixed at construction. The font helpers look up and append entries in the
 * diagram's font table, assigning new IDs one above the current maximum.
 */
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Internal.ExceptionTemplates;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Diagram;
using GalnoRas.Watermark.Resources;
using GalnoRas.Watermark.Watermarks;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace GalnoRas.Watermark.Contents.Diagram
{
    /// <summary>
    /// Represents diagram document.
    /// </summary>
    public sealed class DiagramContent : Content
    {
        /// <summary>
        /// The same context passed to the base constructor, kept here so AddPlacedWatermark can
        /// hand the finished watermark parts to it.
        /// </summary>
        private readonly ContentContext<ProcessorContext> fileHandler;
        /// <summary>
        /// Holds the mapped save format as an int; the save methods cast it back to the save-format
        /// enum.
        /// </summary>
        private readonly int fileFormatType;
        private readonly Aspose.Diagram.FileFormatInfo fileFormatInfo;
        /// <summary>
        /// Created lazily by the HeaderFooter getter.
        /// </summary>
        private DiagramHeaderFooter headerFooter;
        private Aspose.Diagram.Diagram diagram;

        #region Public properties

        /// <summary>
        /// Gets diagram pages collection.
        /// </summary>
        public DiagramPageCollection Pages { get; private set; }

        /// <summary>
        /// Gets header and footer.
        /// </summary>
        public DiagramHeaderFooter HeaderFooter
        {
            get
            {
                // The wrapper is built on first access and cached, so repeated reads of
                // HeaderFooter, as in OnPrepare, all modify one object.
                if (headerFooter == null)
                    headerFooter = new DiagramHeaderFooter(GetDiagram().HeaderFooter);
                return headerFooter;
            }
        }
        #endregion

        #region Explicit properties

        internal Aspose.Diagram.Diagram GetDiagram()
        {
            return diagram;
        }

        private void SetDiagram(Aspose.Diagram.Diagram value)
        {
            diagram = value;
        }

        #endregion

        internal DiagramContent(StreamHolder processableObject, ContentContext<ProcessorContext> handler, Aspose.Diagram.FileFormatInfo fileFormatInfo, DiagramLoadOptions loadOptions, WatermarkerSettings settings)
            : base(processableObject, handler, loadOptions, settings)
        {
            this.fileFormatInfo = fileFormatInfo;
            this.fileHandler = handler;

            // The diagram must be loaded before Pages is built from it. GetSaveFileFormat logs and
            // throws for any format outside its nine cases, so construction fails for such files.
            SetDiagram(DiagramAssemblyHolder.LoadDiagram(processableObject.GetOriginalStream()));
            this.fileFormatType = (int)GetSaveFileFormat(fileFormatInfo.FileFormatType);
            Pages = new DiagramPageCollection(this, GetDiagram().Pages, handler);

            // Registers the page collection as the container held by the base class.
            SetContainer(Pages);
        }

        /// <summary>
        /// Combines the lock policy and the placement into a two-element list, policy first, and
        /// passes it to the context. The context's result is returned unchanged.
        /// </summary>
        internal AddWatermarkResult AddPlacedWatermark(Watermark watermark, DiagramWatermarkPlacementType foregroundType, DefaultPolicy shapeDisplacement)
        {
            var placement = new DiagramPlacementHolder();
            placement.SetPlacementType(foregroundType);
            DimensionValidatorBase[] contentParts = new DimensionValidatorBase[] { shapeDisplacement, placement };
            WatermarkItemList pageParts = new WatermarkItemList(contentParts);

            return fileHandler.AddWatermark(this, watermark, pageParts);
        }

        internal override void Save3(string fileName)
        {
            Save2(fileName, new DiagramSaveOptions());
        }

        internal override void Save2(string fileName, SaveOptions saveOptions)
        {
            // The saveOptions argument is not read; the stored format is used, so a file loaded as
            // Vsdx is written back as VSDX.
            GetDiagram().Save(fileName, (Aspose.Diagram.SaveFileFormat)fileFormatType);
        }

        internal override void Save5(Stream stream)
        {
            Save4(stream, new DiagramSaveOptions());
        }

        internal override void Save4(Stream stream, SaveOptions saveOptions)
        {
            // Same as Save2, but writes to a stream.
            GetDiagram().Save(stream, (Aspose.Diagram.SaveFileFormat)fileFormatType);
        }

        internal override AddWatermarkResult DoAddWatermark(Watermark watermark, WatermarkOptions options)
        {
            if (watermark is TextWatermark textWatermark)
            {
                // The font folder is registered through a static member of FontConfigs rather than
                // on this diagram instance.
                if (!string.IsNullOrWhiteSpace(textWatermark.Font.FolderPath))
                {
                    Aspose.Diagram.FontConfigs.SetFontSources(new Aspose.Diagram.FontSourceBase[] { new Aspose.Diagram.FolderFontSource(textWatermark.Font.FolderPath, true) });
                }
            }

            // Remains the default value when a single page is watermarked directly, because that
            // path returns no result.
            AddWatermarkResult resultWatermarking = default(AddWatermarkResult);
            if (options is DiagramShapeWatermarkOptions shapeOptions)
            {
                DiagramWatermarkPlacementType foregroundType = shapeOptions.PlacementType;
                var shapeDisplacement = new DefaultPolicy();
                shapeDisplacement.SetLocked(shapeOptions.IsLocked);

                resultWatermarking = AddPlacedWatermark(watermark, foregroundType, shapeDisplacement);
            }
            else if (options is DiagramPageWatermarkOptions pageOptions)
            {
                var shapeDisplacement = new DefaultPolicy();
                shapeDisplacement.SetLocked(pageOptions.IsLocked);

                // An index of -1 means every page, using foreground placement. Any other index
                // watermarks only that page, and the method returns the default result.
                if (pageOptions.PageIndex == -1)
                {
                    resultWatermarking = AddPlacedWatermark(watermark, DiagramWatermarkPlacementType.ForegroundPages, shapeDisplacement);
                }
                else
                {
                    Pages[pageOptions.PageIndex].ApplyWatermark(watermark, shapeDisplacement);
                }
            }
            else
            {
                // Any other options, including null, give foreground placement on all pages with a
                // policy whose lock was never set.
                resultWatermarking = AddPlacedWatermark(watermark, DiagramWatermarkPlacementType.ForegroundPages, new DefaultPolicy());
            }

            return resultWatermarking;
        }

        internal override void RenderTo(PreviewOptions previewOptions)
        {
            PreviewOptions options = previewOptions;
            new DiagramPageRenderer(options, GetDiagram()).RenderDiagramToImage();
        }

        internal override bool IsSearchable()
        {
            // Pages are synchronised as a side effect before the method reports that diagrams are
            // always searchable.
            Pages.SyncPages();
            return true;
        }

        internal override IDocumentInfo GetDocumentInfo()
        {
            try
            {
                List<PageInfo> pageInfoCollection = new List<PageInfo>(Pages.Count);
                int pageInd = 0;
                while (pageInd < Pages.Count)
                {
                    DiagramPage diagramPage = Pages[pageInd];
                    // Page numbers are 1-based: the page at index 0 is reported as page 1, with
                    // its width and height.
                    pageInfoCollection.Add(new PageInfo(pageInd + 1, diagramPage.Width, diagramPage.Height));
                    pageInd++;
                }

                // The page count comes from the underlying diagram's page list, not from the
                // wrapper collection.
                return new DocumentInfo(base.GetDocumentInfo(), false, GetDiagram().Pages.Count, GetSource().GetFileSize(), pageInfoCollection);
            }
            catch
            {
                // Any exception while collecting page or size data is absorbed, and
                // DocumentInfo.Empty is returned instead.
                return DocumentInfo.Empty;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        internal override FileType GetFileType()
        {
            return DiagramFormatHolder.ToFileType(fileFormatInfo.FileFormatType);
        }

        internal override void OnPrepare()
        {
            // Adds a centred default watermark, locked, to the foreground of all pages, and
            // discards its result. It then also writes the watermark text into the header.
            DefaultWatermark watermark = ContentWatermarkRegistry.CreateDefault();
            watermark.HorizontalAlignment = HorizontalAlignment.Center;
            watermark.VerticalAlignment = VerticalAlignment.Center;
            watermark.TextAlignment = TextAlignment.Center;
            var shapeDisplacement = new DefaultPolicy();
            shapeDisplacement.SetLocked(true);
            AddPlacedWatermark(watermark, DiagramWatermarkPlacementType.ForegroundPages, shapeDisplacement);

            // The header centre shows the same text as the watermark. It uses a 12-point font from
            // the same family, in red, with zero header margin.
            HeaderFooter.GetHeaderFooter().HeaderCenter = watermark.Text;
            HeaderFooter.Font.Size = 12;
            HeaderFooter.Font.FamilyName = watermark.Font.FamilyName;
            HeaderFooter.TextColor = GalnoRas.Watermark.Watermarks.Color.Red;
            HeaderFooter.HeaderMargin = 0;
        }

        /// <summary>
        /// Gets font ID by its name.
        /// </summary>
        /// <param name="name">The font name.</param>
        /// <returns>Returns font ID if font exists or -1 otherwise.</returns>
        internal int FindFontId(string name)
        {
            foreach (Aspose.Diagram.Font font in GetDiagram().Fonts)
            {
                // The name match ignores case under invariant culture, and the first matching font
                // wins; for example, "arial" matches "Arial".
                if (string.Compare(font.Name, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    int id = font.ID;
                    return id;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds font to document.
        /// </summary>
        /// <param name="name">The font name.</param>
        /// <returns>Font ID.</returns>
        internal int AddFont(string name)
        {
            // The name is not checked against existing fonts, so calling this twice with one name
            // adds two entries with different IDs.
            Aspose.Diagram.Font font = new Aspose.Diagram.Font();
            font.Name = name;
            int id = GetFreeFontId();
            font.ID = id;
            GetDiagram().Fonts.Add(font);
            return id;
        }

        internal bool CanSave()
        {
            // Returns false for the three formats Vdx, Vsx and Vtx, and true for all others.
            return fileFormatInfo.FileFormatType != Aspose.Diagram.FileFormatType.Vdx
                && fileFormatInfo.FileFormatType != Aspose.Diagram.FileFormatType.Vsx
                && fileFormatInfo.FileFormatType != Aspose.Diagram.FileFormatType.Vtx;
        }

        private Aspose.Diagram.SaveFileFormat GetSaveFileFormat(Aspose.Diagram.FileFormatType fileFormatType)
        {
            // Maps each of the nine supported load formats to the save format of the same name.
            switch (fileFormatType)
            {
                case Aspose.Diagram.FileFormatType.Vdx:
                    return Aspose.Diagram.SaveFileFormat.VDX;
                case Aspose.Diagram.FileFormatType.Vsx:
                    return Aspose.Diagram.SaveFileFormat.VSX;
                case Aspose.Diagram.FileFormatType.Vtx:
                    return Aspose.Diagram.SaveFileFormat.VTX;
                case Aspose.Diagram.FileFormatType.Vsdx:
                    return Aspose.Diagram.SaveFileFormat.VSDX;
                case Aspose.Diagram.FileFormatType.Vssx:
                    return Aspose.Diagram.SaveFileFormat.VSSX;
                case Aspose.Diagram.FileFormatType.Vstx:
                    return Aspose.Diagram.SaveFileFormat.VSTX;
                case Aspose.Diagram.FileFormatType.Vsdm:
                    return Aspose.Diagram.SaveFileFormat.VSDM;
                case Aspose.Diagram.FileFormatType.Vssm:
                    return Aspose.Diagram.SaveFileFormat.VSSM;
                case Aspose.Diagram.FileFormatType.Vstm:
                    return Aspose.Diagram.SaveFileFormat.VSTM;
                default:
                    var exception = new UnsupportedFileTypeException();
                    // The unsupported format value is logged before the exception is thrown.
                    GetSettings2().LogError(exception, ExceptionTemplates.UnrecognizedOrUnsupportedFileFormatIn1, new object[] { fileFormatType });
                    throw exception;
            }
        }

        /// <summary>
        /// Gets free font ID.
        /// </summary>
        /// <returns>Free font id.</returns>
        private int GetFreeFontId()
        {
            // Returns one above the highest existing ID, so gaps are never reused. For example,
            // IDs 0, 3 and 5 give 6, and an empty table gives 1. Because the maximum starts at 0,
            // negative IDs never affect the result.
            int maxId = 0;
            foreach (Aspose.Diagram.Font font in GetDiagram().Fonts)
            {
                if (font.ID > maxId)
                {
                    maxId = font.ID;
                }
            }
            return maxId + 1;
        }
    }
}
