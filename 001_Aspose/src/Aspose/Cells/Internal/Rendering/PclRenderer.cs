/*
 * Walks the rendering tree as a visitor and forwards page, canvas, path, figure, segment, glyph,
 * line and image events to the PclDocument and its current page. These write PCL to the stream
 * given at construction. Start and end events go out in pairs, so graphics-state pushes made at a
 * start are popped at the matching end. Hyperlinks, file attachments, bookmarks, outline items and
 * watermarks produce no output.
 */
using System.IO;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Drawing;

using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Renders a document tree to a PCL stream.
    /// </summary>
    internal class PclRenderer : GarmenixDocumentVisitor
    {
        private PclDocument mPclDoc;

        public PclRenderer(TextHandler textHandler, Stream stream, PclOptions options)
            : base(textHandler)
        {
            this.mPclDoc = new PclDocument(stream, options);

            this.IsPaintLineForSingleUnderLineFontStyle = true;
        }

        /// <summary>
        /// Rendering starts by letting the node dispatch itself back into this visitor.
        /// </summary>
        public override void Render(GarmenixNode node)
        {
            node.Accept(this);
        }

        public override void EndDocument()
        {
            this.mPclDoc.EndDocument();
        }

        /// <summary>
        /// The page's width and height go to the document before any of its content is visited.
        /// </summary>
        public override void VisitPageStart(GarmenixPage page)
        {
            this.mPclDoc.StartPage(page.Width, page.Height);
        }

        public override void VisitPageEnd(GarmenixPage page)
        {
            this.mPclDoc.EndPage();
        }

        public override void VisitCanvasStart(GarmenixCanvas canvas)
        {
            this.mPclDoc.Page.BeignCanvas(canvas);
        }

        public override void VisitCanvasEnd(GarmenixCanvas canvas)
        {
            this.mPclDoc.Page.EndCanvas(canvas);
        }

        public override void VisitGlyphs(GarmenixGlyphs glyphs)
        {
            GlyphsFont glyphsFont = glyphs.GlyphsFont;
            // Strikeout is drawn as a separate stroked path before the text: a horizontal line
            // StrikeoutPosition below the origin's Y, across the printed width. Its pen width is
            // GdiFont.Size / 25.4, so size 12 gives about 0.47.
            if (glyphsFont.IsStrikeout)
            {
                float strikeoutTop = glyphs.Origin.Y - glyphs.GlyphsFont.StrikeoutPosition;
                GarmenixPath line = GarmenixPath.FromLine(
                    new PointF(glyphs.Left, strikeoutTop),
                    new PointF(glyphs.Left + glyphs.SizePrintView.Width, strikeoutTop));
                line.Pen = new AsposePen(glyphs.Color, glyphsFont.GdiFont.Size / 25.4f);
                // The line is visited by this renderer, so it goes through the same path methods
                // as document paths.
                line.Accept(this);
            }

            this.mPclDoc.Page.DrawGlyphs(glyphs);
        }

        public override void VisitPathStart(GarmenixPath path)
        {
            this.mPclDoc.Page.BeginPath(path);
        }

        public override void VisitPathEnd(GarmenixPath path)
        {
            this.mPclDoc.Page.EndPath(path);
        }

        public override void VisitPathFigureStart(GarmenixPathFigure pathFigure)
        {
            this.mPclDoc.Page.BeginPathFigure(pathFigure);
        }

        public override void VisitPathFigureEnd(GarmenixPathFigure pathFigure)
        {
            this.mPclDoc.Page.EndPathFigure(pathFigure);
        }

        public override void VisitPolyLineSegment(GarmenixPolyLineSegment segment)
        {
            this.mPclDoc.Page.DrawPolyLineSegment(segment);
        }

        public override void VisitBezierSegment(GarmenixBezierSegment segment)
        {
            this.mPclDoc.Page.DrawPolyBezierSegment(segment);
        }

        public override void VisitArcSegment(GarmenixArcSegment segment)
        {
            this.mPclDoc.Page.DrawArcSegment(segment);
        }

        public override void VisitHyperLink(GarmenixHyperlink hyperLink)
        {
        }

        public override void VisitFileAttachment(GarmenixFileAttachment fileAttachment)
        {
        }

        public override void VisitImage(GarmenixImage image)
        {
            // Only the listed image types, Unknown included, reach DrawImage; any other ImageType
            // value is skipped.
            switch (image.ImageType)
            {
                case ImageType.Unknown:
                case ImageType.Emf:
                case ImageType.Wmf:
                case ImageType.Jpeg:
                case ImageType.Png:
                case ImageType.Bmp:
                case ImageType.Gif:
                case ImageType.Tiff:
                    this.mPclDoc.Page.DrawImage(image,this.TextHandler, IsEmfPlusPrefer);
                    break;
            }
        }

        public override void VisitBookmark(GarmenixBookmark bookmark)
        {
        }

        public override void VisitOutlineItem(GarmenixOutlineItem outlineItem)
        {
        }

        public override void VisitLine(GarmenixLine line)
        {
            this.mPclDoc.Page.AddLine(line);
        }

        public override void VisitWatermark(GarmenixWatermark watermark)
        {
        }
    }
}
