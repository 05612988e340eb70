/*
 * Turns drawing calls from the rendering session into output of the exporter's page writer. Path
 * commands build up in one shared path builder. Each painting call (SetStroke, SetFill, SetClip2,
 * ClosePath) takes the built path, writes it and clears the builder, so the next figure starts
 * empty. SetStroke opens a group through WriteBookmark, counts it on the top frame's EditorState
 * and saves the path and rule on clipStack. EndPage writes one group end for each open group
 * before the base page end. Elements whose action key equals ActionKey036 get a hyperlink written
 * in Contains and a block end written in DrawElement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class PageEditor2 : RenderSession<DataSession.EditorStateBase, DataModel>
{
    private PackageArchive archive;
    private ReportExporter2 exporter;
    private IGraphicsContext graphicsContext;
    private ResourceProvider3 resourceProvider;
    private readonly PathBuilder6 pathBuilder = new PathBuilder6();
    /// <summary>
    /// Holds the paths and fill rules of groups opened by SetStroke, newest on top; DrawElement and
    /// EndPage pop from it.
    /// </summary>
    private Stack<Tuple<string, FillRule3>> clipStack = new Stack<Tuple<string, FillRule3>>();

    public PageEditor2(DataModel model, ContentSource2 source) : base(model, source)
    {
    }

    public PageEditor2(DataModel model, string fileName) : base(model, fileName)
    {
    }

    public PageEditor2(DataModel model, Stream stream) : base(model, stream)
    {
    }

    protected override DataSession.EditorStateBase CreateFrame()
    {
        return new EditorState();
    }

    public override void EndPage()
    {
        // Closes the groups counted on the top frame. Each pass writes one group end, lowers the
        // depth by one and drops the matching clip, so a depth of 2 yields two group ends. The
        // Count check lets a pass finish without throwing when the stack is already empty.
        while (((EditorState)PeekFrame()).GetNestingDepth() != 0)
        {
            exporter.GetPageRenderer().WriteGroupEnd();
            EditorState state = (EditorState)PeekFrame();
            state.SetNestingDepth(state.GetNestingDepth() - 1);
            if (clipStack.Count > 0)
            {
                clipStack.Pop();
            }
        }
        base.EndPage();
    }

    public override void LineTo(PointF point)
    {
        pathBuilder.LineTo(point);
    }

    public override void MoveTo(PointF point)
    {
        pathBuilder.MoveTo(point);
    }

    public override void CurveTo(PointF control1, PointF control2, PointF end)
    {
        pathBuilder.CurveTo(control1, control2, end);
    }

    public override void AddRectangle(RectangleF rectangle)
    {
        pathBuilder.AddRectangle(rectangle);
    }

    public override void CloseFigure()
    {
        pathBuilder.ClosePath();
    }

    public override void SetStroke(FillRule3 rule)
    {
        string path = pathBuilder.GetPath();
        exporter.GetPageRenderer().WriteBookmark(path, PeekFrame(), rule);
        pathBuilder.Clear();
        EditorState state = (EditorState)PeekFrame();
        // This rise in depth is what EndPage later unwinds.
        state.SetNestingDepth(state.GetNestingDepth() + 1);
        clipStack.Push(Tuple.Create<string, FillRule3>(path, rule));
    }

    public override void SetFill(FillRule3 rule)
    {
        string path = pathBuilder.GetPath();
        // With the even-odd rule, a fixed decoded prefix goes in front of the path text; any other
        // rule writes the path unchanged.
        exporter.GetPageRenderer().WriteItem(rule == FillRule3.EvenOdd ? StringDecoder2.GetString(1580251371) + path : path, PeekFrame(), ItemHelpers.ItemContext.Fill);
        pathBuilder.Clear();
    }

    public override void SetClip2(FillRule3 rule)
    {
        string path = pathBuilder.GetPath();
        exporter.GetPageRenderer().WriteItem(rule == FillRule3.EvenOdd ? StringDecoder2.GetString(1580251371) + path : path, PeekFrame(), ItemHelpers.ItemContext.Clip);
        pathBuilder.Clear();
    }

    public override void ClosePath()
    {
        ReportPageWriter writer = exporter.GetPageRenderer();
        string path = pathBuilder.GetPath();
        writer.WriteItem(path, PeekFrame(), ItemHelpers.ItemContext.Stroke);
        pathBuilder.Clear();
    }

    public override void DrawText(string text, PointF position)
    {
        exporter.GetPageRenderer().WriteChart(text, position, PeekFrame(), false);
    }

    public override void DrawTextOutline(string text, PointF position)
    {
    }

    public override bool Contains(Element6 element, RectangleF bounds)
    {
        // Only elements with the matching key add a link, but the method returns true for every
        // element.
        if (Accessors.GetContextValue(element).axcw.Equals(Config2.ActionKeys.ActionKey036))
        {
            AddLink(element, bounds);
        }
        return true;
    }

    public override void SetPageSize(SizeF size)
    {
        base.SetPageSize(size);
        exporter.BeginPage(size.Width, size.Height);
        exporter.EnsurePageForSize(size);
        Layouter.bnqo(graphicsContext, this, size);
    }

    public override void Flush()
    {
        exporter.EndPage();
        base.Flush();
    }

    public override void Dispose7()
    {
        // Export is finalized and the stream handed to the archive only when the session reports
        // itself saved; the references are then cleared before base disposal.
        if (RenderSession<DataSession.EditorStateBase, DataModel>.SessionAccessor.IsSaved(this))
        {
            exporter.FinalizeExport();
            archive.OnReadStream(GetStream());
            exporter = null;
            archive = null;
        }
        base.Dispose7();
    }

    public override void DrawElement(Element6 element)
    {
        if (Accessors.GetContextValue(element).axcw.Equals(Config2.ActionKeys.ActionKey036))
        {
            Tuple<string, FillRule3> clip = null;
            if (clipStack.Count != 0)
            {
                // A group open around the link is closed before the link block ends and then
                // reopened with the same path and rule. The block end thus falls outside the
                // group, and the nesting depth stays unchanged.
                clip = clipStack.Pop();
                exporter.GetPageRenderer().WriteGroupEnd();
            }
            EndLink(element);
            if (clip != null)
            {
                exporter.GetPageRenderer().WriteBookmark(clip.Item1, PeekFrame(), clip.Item2);
                clipStack.Push(clip);
            }
        }
    }

    public override void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds)
    {
        exporter.GetPageRenderer().WriteImage(data, format, bounds, PeekFrame());
    }

    private void AddLink(Element6 element, RectangleF bounds)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.aisy))
        {
            string target = Accessors.GetAttribute(element, Config2.CatalogKeys.aisy);
            exporter.GetPageRenderer().WriteHyperlink(new LayoutItem6(bounds, target));
        }
    }

    private void EndLink(Element6 element)
    {
        if (Accessors.HasAttributeNode(element, Config2.CatalogKeys.aisy))
        {
            exporter.GetPageRenderer().WriteBlockEnd();
        }
    }

    public override string GetSourceName()
    {
        return StringDecoder2.GetString(1580251388);
    }

    internal sealed class EditorState : DataSession.EditorStateBase
    {
        private int nestingDepth;

        internal int GetNestingDepth()
        {
            return nestingDepth;
        }

        internal void SetNestingDepth(int depth)
        {
            nestingDepth = depth;
        }

        public override ElementState Clone()
        {
            EditorState copy = (EditorState)base.Clone();
            // A copied frame starts with no open groups, so EndPage closes only groups opened on
            // the frame that is on top.
            copy.SetNestingDepth(0);
            return copy;
        }
    }
}
