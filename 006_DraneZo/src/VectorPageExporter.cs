/*
 * Exports one group of vector sub-paths from a page as the text that PageDescriptor.DumpContent
 * produces, returning it as a string, writing it to a stream or saving it to a file. Each entry
 * point builds the content in CreateContentStream and serializes it. Any failure is rethrown as a
 * PdfException, and cleanup always runs: fonts are substituted when the renderer is marked, and
 * the font cache is cleared. CreateContentStream sets up a renderer whose size and translation put
 * the path's lower-left corner at the origin. It then flattens each element, together with its
 * chain of parent form placements, into a save/restore-bracketed operator list. That list is
 * rendered either in one call or operator by operator, with resource pushes and pops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed partial class VectorPageExporter : IPayloadSource2
{
    private readonly DraneZo.Vector.SubPathGroup _path;
    private readonly DraneZo.Vector.SvgExtractionOptions _options;
    private readonly DraneZo.Document _sourceDocument;
    private readonly DraneZo.Page _sourcePage;

    public VectorPageExporter(
        DraneZo.Vector.SubPathGroup path,
        DraneZo.Vector.SvgExtractionOptions options,
        DraneZo.Page sourcePage)
    {
        _path = path;
        _options = options;
        _sourceDocument = sourcePage.OwnerDocument;
        _sourcePage = sourcePage;
    }

    /// <summary>
    /// Any failure, including a PdfException, is rethrown as a new PdfException that carries only
    /// the original message.
    /// </summary>
    public string GetText()
    {
        PageRenderer2 renderer = null;
        string result = string.Empty;
        try
        {
            var content = CreateContentStream(out renderer);

            result = ToString(content);
        }
        catch (Exception e)
        {
            throw new DraneZo.PdfException(e.Message);
        }
        finally
        {
            // renderer stays null when RenderPage throws, because the out assignment happens only
            // after it returns; the font cache is cleared whether the export succeeded or not.
            if (renderer != null && renderer.IsMarked())
            {
                renderer.SubstituteFonts();
            }
            FontCacheCleaner.Clear();
        }
        return result;
    }

    public void Load(Stream stream)
    {
        PageRenderer2 renderer = null;
        try
        {
            var content = CreateContentStream(out renderer);

            // Writes at the stream's current position and then seeks back to 0, so a stream that
            // cannot seek makes the export fail with PdfException.
            ToStream(content, stream);
        }
        catch (Exception e)
        {
            throw new DraneZo.PdfException(e.Message);
        }
        finally
        {
            if (renderer != null && renderer.IsMarked())
            {
                renderer.SubstituteFonts();
            }
            FontCacheCleaner.Clear();
        }
    }

    public void LoadText(string pathToNewSvg)
    {
        PageRenderer2 renderer = null;
        try
        {
            var content = CreateContentStream(out renderer);

            // File.WriteAllBytes creates the file at the validated path or overwrites an existing
            // one.
            ToFile(content, pathToNewSvg);
        }
        catch (Exception e)
        {
            throw new DraneZo.PdfException(e.Message);
        }
        finally
        {
            if (renderer != null && renderer.IsMarked())
            {
                renderer.SubstituteFonts();
            }
            FontCacheCleaner.Clear();
        }
    }

    private SizedItem CreateContentStream(out PageRenderer2 renderer)
    {
        renderer = RenderPage(_sourcePage);

        var settings = new DefaultRenderSettings();
        var operators = BuildOperators();

        // When neither option asks for unpacking, the whole list is rendered in one call and the
        // resource markers reach the renderer as ordinary operators; otherwise each marker pushes
        // or pops a resource map, and the remaining operators go through the context.
        if (!_options.UnpackPageContentXForm && !_options.IsExtracting())
        {
            return ((EntryCollection10)settings.Render(operators, renderer).Device()).GetEntries()[0];
        }

        AnnotationRendererBase.AnnotationContext context = settings.CreateContext(renderer);
        int count = operators.Count;
        int index;
        for (index = 0; index < count; index++)
        {
            if (operators[index] is XFormResourcesOperator resourcesOperator)
            {
                renderer.PushContent(resourcesOperator.GetResourceDict());
            }
            else if (operators[index] is PopResourcesOperator)
            {
                renderer.PopContent();
            }
            else
            {
                // The following operator is passed as a lookahead, and the last one gets null:
                // with three operators, index 2 gets null.
                context.AddOperator(operators[index], index >= count - 1 ? null : operators[index + 1]);
            }
        }

        // Returns the first entry of the device's collection; an empty collection throws, which
        // the caller turns into a PdfException.
        return ((EntryCollection10)context.Complete().Device()).GetEntries()[0];
    }

    private DraneZo.Matrix ComputeRootMatrix()
    {
        // Bounds with LLX 10 and LLY 20 give a translation of (-10, -20), which moves the
        // lower-left corner to the origin.
        double dx = -_path.GetBounds().LLX;
        double dy = -_path.GetBounds().LLY;

        return DraneZo.Matrix.CreateTranslation(dx, dy);
    }

    private List<IContentWriter2> BuildOperators()
    {
        var list = new List<IContentWriter2>();

        foreach (OrderedElement pathPoints in _path.GetElements())
        {
            // Every element is bracketed by a save and a restore, so state set for one element
            // does not carry into the next.
            list.Add(new SaveStateOperatorHandler());
            if (pathPoints.GetGraphicElement().Parent == null)
            {
                AddOperators(list, pathPoints.GetGraphicElement());
            }
            else
            {
                AddPathPointsOperatorRec(list, pathPoints.GetGraphicElement().Parent);
                AddOperators(list, pathPoints.GetGraphicElement());
                // Adds one pop per step up the Parent chain, matching the one push the recursion
                // adds per ancestor: an element under P, itself under a root Q, gets two pushes
                // (Q, then P) and two pops.
                for (DraneZo.Vector.GraphicElement curParent = pathPoints.GetGraphicElement(); curParent.Parent != null; curParent = curParent.Parent)
                {
                    list.Add(new PopResourcesOperator());
                }
            }

            list.Add(new GRestoreOperation());
        }

        return list;
    }

    private void AddPathPointsOperatorRec(List<IContentWriter2> res, DraneZo.Vector.XFormPlacement xform)
    {
        if (xform == null)
            return;
        // Recursing before emitting puts the outermost placement first; each level adds its
        // graphic-state operators, a matrix concatenation with its form matrix, and then a
        // resources marker.
        AddPathPointsOperatorRec(res, xform.Parent);
        foreach (DraneZo.Operator op in xform.GetGraphicState().GetOperators())
        {
            res.Add(op.ToContentWriter());
        }

        res.Add(new DraneZo.Operators.ConcatenateMatrix(xform.XForm.Matrix).ToContentWriter());
        res.Add(new XFormResourcesOperator(xform));
    }

    private void AddOperators(List<IContentWriter2> res, DraneZo.Vector.GraphicElement element)
    {
        // The element's graphic-state operators come before its own drawing operators.
        foreach (DraneZo.Operator op in element.GetGraphicState().GetOperators())
        {
            res.Add(op.ToContentWriter());
        }

        foreach (DraneZo.Operator op in element.Operators)
        {
            res.Add(op.ToContentWriter());
        }
    }

    private void PrepareResultSvgAndCalculateSize(out IMatrix svg, out EntryCollection10 size)
    {
        var matrix = ComputeRootMatrix();
        svg = ObjectFactory6.CreateStyleFromBounds(
            (float)matrix.A,
            (float)matrix.B,
            (float)matrix.C,
            (float)matrix.D,
            (float)matrix.E,
            (float)matrix.F,
            RenderFlags2.Pixels);

        // 2.1 Setup page size
        size = new EntryCollection10();

        // Each side is rounded up and then grown by the ceiling of one pixel in points (t), so a
        // width of 100.2 gives 101 + t.
        var thickness = (int)Math.Ceiling(UnitConversion.PixelsToPoints(1d));
        var extendWidth = (int)Math.Ceiling(_path.GetBounds().Width) + thickness;
        var extendHeight = (int)Math.Ceiling(_path.GetBounds().Height) + thickness;
        size.SetAttribute(OptionKey.PageSize, new IntPoint2(extendWidth, extendHeight));
    }

    private PageRenderer2 RenderPage(DraneZo.Page page)
    {
        IMatrix svg;
        EntryCollection10 size;
        PrepareResultSvgAndCalculateSize(out svg, out size);

        var resultRenderer = PdfObjectFactory.CreateDocumentWithPages(
            _sourceDocument.rawDocument,
            page.EnginePage.GetContents().GetNodeMap(),
            size,
            svg);

        ResourceRegistry registry = resultRenderer.GetContent().GetDocument().GetResourceRegistry();
        registry.GetSavedNewTtfFonts().EnsureCapacity(10000);
        registry.GetNewTtfFonts().SetCapacity(10000);

        // The canvas must be a PdfGraphicsRenderer; otherwise the as cast yields null, and the
        // next call throws.
        var resultimpl = resultRenderer.GetCanvas() as PdfGraphicsRenderer;

        // Suppression takes the mark state read before SetMarked(true) below, so moving these
        // lines changes the result.
        resultimpl.SetSuppressOutput(resultRenderer.IsMarked());
        resultimpl.SetInTextObject(true);
        resultimpl.SetEmitTextBounds(true);
        resultimpl.SetSkipImages(true);

        resultRenderer.SetMarked(true);
        resultRenderer.SetClipped(true);

        return resultRenderer;
    }

    private void ToStream(SizedItem content, Stream stream)
    {
        var content_bytes = Encoding.UTF8.GetBytes(PageDescriptor.DumpContent(ref content, true, System.Drawing.RectangleF.Empty, true, null));
        stream.Write(content_bytes, 0, content_bytes.Length);
        stream.Seek(0, SeekOrigin.Begin);
    }

    private string ToString(SizedItem content)
    {
        string content_dump = PageDescriptor.DumpContent(ref content, true, System.Drawing.RectangleF.Empty, true, null);

        var content_bytes = Encoding.UTF8.GetBytes(content_dump);

        // Encodes the dump to UTF-8 and decodes it again; for a well-formed string this gives the
        // same text, while lone surrogates come back as U+FFFD.
        var result = Encoding.UTF8.GetString(content_bytes);

        return result;
    }

    private static void ToFile(SizedItem content, string pathToNewSvg)
    {
        string content_dump = PageDescriptor.DumpContent(ref content, true, System.Drawing.RectangleF.Empty, true, null);
        var content_bytes = Encoding.UTF8.GetBytes(content_dump);

        File.WriteAllBytes(SecureStrings.ValidatePath(pathToNewSvg), content_bytes);
    }

    /// <summary>
    /// Derives from SaveStateOperatorHandler so it can sit in the same operator list; it captures
    /// the placement's raw resource map at construction, and CreateContentStream finds it by type
    /// and pushes that map.
    /// </summary>
    internal sealed class XFormResourcesOperator : SaveStateOperatorHandler
    {
        private readonly IDocumentNodeMap _resources;

        public XFormResourcesOperator(DraneZo.Vector.XFormPlacement placement)
        {
            _resources = placement.XForm.Resources.RawResources;
        }

        public IDocumentNodeMap GetResourceDict()
        {
            return _resources;
        }
    }
}
