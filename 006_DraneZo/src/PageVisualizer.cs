/*
 * Draws debugging overlays of a page's layout analysis into PNG images. RenderPage runs the
 * object, paragraph, link and table extractors for one page and hands their results to
 * RenderPageOverlays. That method paints each kind of region in its own color on a blank
 * page-sized bitmap and saves the image as page<number>.png in the given folder. RenderPages
 * repeats this for every page of a document.
 */
using System.Runtime.CompilerServices;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class PageVisualizer
{
    internal static void RenderPages(string folder, DraneZo.Document document)
    {
        new LevelHeadingDetector(document, ReversedComparer<double>.Wrap(Comparer<double>.Default));
        foreach (DraneZo.Page page in document.Pages)
        {
            RenderPage(folder, page);
        }
    }

    internal static void RenderPage(string folder, DraneZo.Page page)
    {
        // The reversed comparer orders doubles from largest to smallest for the heading detector,
        // which is then passed to the paragraph extractor.
        var headingDetector = new LevelHeadingDetector(page.OwnerDocument, ReversedComparer<double>.Wrap(Comparer<double>.Default));

        var objectExtractor = new PageObjectExtractor(new ImageCache2(folder, string.Empty));

        var paragraphExtractor = new ParagraphExtractor(headingDetector);
        var linkExtractor = new LinkAnnotationExtractor();
        // The table finder works on the whole owning document; GetTables then picks out the
        // layouts for this page's number.
        var tableFinder = new TableRegionFinder(page.OwnerDocument);

        var objects = objectExtractor.Extract(page);
        var paragraphs = paragraphExtractor.ExtractParagraphs(page);
        var links = linkExtractor.ExtractLinks(page);
        tableFinder.AbsorbTables();

        var tables = tableFinder.GetTables(page.Number);
        RenderPageOverlays(folder, page, paragraphs, objects, links, tables);
    }

    internal static void RenderPageOverlays(
        string folder,
        DraneZo.Page page,
        ICollection<TextPathBase> paragraphs,
        ICollection<TextFragmentBase> objects,
        IReadOnlyCollection<HyperlinkInfo> links,
        List<TableRegionFinder.TableLayout> tables
    )
    {
        var pageInfo = page.PageInfo;

        // Page width and height are truncated to whole pixels, one pixel per page unit.
        var fullImg = new Bitmap((int)pageInfo.Width, (int)pageInfo.Height, PixelFormat.Format32bppPArgb);
        var graph = Graphics.FromImage(fullImg);
        // Translating by the page height and then scaling y by -1 flips the axis, so
        // lower-left-origin coordinates (LLX, LLY) draw in place; a point at y = 0 lands on the
        // bottom row of the bitmap.
        graph.TranslateTransform(0, (int)pageInfo.Height);
        graph.ScaleTransform(1f, -1f);

        graph.FillRectangle(Brushes.Azure, new Rectangle(0, 0, (int)pageInfo.Width, (int)pageInfo.Height));

        var linePen = new Pen(Color.Coral);

        foreach (var paragraph in paragraphs)
        {
            foreach (var line in paragraph.GetFragmentLines())
                foreach (var fragment in line)
                {
                    graph.DrawRectangle(linePen,
                        new Rectangle((int)fragment.Rectangle.LLX, (int)fragment.Rectangle.LLY, (int)fragment.Rectangle.Width,
                            (int)fragment.Rectangle.Height));
                }
        }

        // Each pen is disposed before the next color replaces it, and the last pen is disposed
        // after saving.
        linePen.Dispose();
        linePen = new Pen(Color.Black);
        foreach (var paragraph in paragraphs)
        {
            // Each paragraph outline is drawn as a closed polygon through its points, converted
            // from double to float.
            var pointArray2 = ToPointFArray(paragraph.GetPoints());
            graph.DrawPolygon(linePen, pointArray2);
        }

        linePen.Dispose();
        linePen = new Pen(Color.Green);
        foreach (var f2 in objects)
        {
            graph.DrawRectangle(linePen,
                new Rectangle((int)f2.GetBounds().LLX, (int)f2.GetBounds().LLY, (int)f2.GetBounds().Width,
                    (int)f2.GetBounds().Height));
        }

        linePen.Dispose();
        linePen = new Pen(Color.Blue);
        foreach (var f2 in links)
        {
            graph.DrawRectangle(linePen,
                new Rectangle((int)f2.GetBounds().LLX, (int)f2.GetBounds().LLY, (int)f2.GetBounds().Width, (int)f2.GetBounds().Height));
        }

        linePen.Dispose();
        linePen = new Pen(Color.Fuchsia);

        foreach (var table in tables)
        {
            // A table stores one bounding rectangle and one row range per page number; only this
            // page's are drawn, and the row range includes both its start and end rows.
            var rectangle4 = table.GetRectangles()[page.Number];
            graph.DrawRectangle(linePen,
                new Rectangle((int)rectangle4.LLX, (int)rectangle4.LLY, (int)rectangle4.Width, (int)rectangle4.Height));

            var result2 = table.GetRowRanges()[page.Number];
            for (var index = result2.GetStartRow(); index <= result2.GetEndRow(); index++)
            {
                foreach (var cell in table.GetTable().RowList[index].CellList)
                {
                    graph.DrawRectangle(linePen,
                        new Rectangle((int)cell.Rectangle.LLX, (int)cell.Rectangle.LLY, (int)cell.Rectangle.Width,
                            (int)cell.Rectangle.Height));
                }
            }
        }

        fullImg.Save(Path.Combine(folder, "page" + page.Number + ".png"));
        linePen.Dispose();
        graph.Dispose();
        fullImg.Dispose();
    }

    private static PointF[] ToPointFArray(DraneZo.Point[] points)
    {
        var result = new PointF[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            result[i] = new PointF((float)points[i].X, (float)points[i].Y);
        }

        return result;
    }
}
