/*
 * Renders a visited node tree into a DocumentWriter over the given stream. Accept hands this
 * visitor to the node's own traversal, and each callback forwards to the writer or to its current
 * section: sized items open and close writer sections, styled elements open and close a section on
 * the current section, and text, paths, images and labeled points are written as they are met.
 * Finish closes the writer once traversal is done, and the title is only stored for callers.
 */
using System.IO;

internal sealed class ContentWriter2 : NodeVisitor8
{
    private readonly DocumentWriter writer;

    private string title;

    /// <summary>
    /// Passed to every image Transform call, so all images visited through one writer share this
    /// one cache.
    /// </summary>
    private readonly ResultCache cache = new ResultCache();

    public ContentWriter2(Stream stream, string first, string second)
    {
        writer = new DocumentWriter(stream, first, second);
    }

    public void Accept(Node5 node)
    {
        node.Accept(this);
    }

    public void Finish()
    {
        writer.Close();
    }

    public override void EnterEos(SizedItem item)
    {
        writer.BeginSection(item.GetWidth(), item.GetHeight());
    }

    public override void LeaveEos(SizedItem item)
    {
        writer.EndSection();
    }

    public override void EnterRwd(StyledElement3 element)
    {
        PageContentWriter section = writer.GetSection();
        section.BeginSection(element);
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        writer.GetSection().EndSection();
    }

    public override void VisitZkg(TextBlock2 text)
    {
        PageContentWriter section = writer.GetSection();
        section.WriteText(text, false, false);
    }

    public override void EnterAajf(GraphicsPath2 path)
    {
        PageContentWriter section = writer.GetSection();
        float? lineWidth = null;
        section.WritePath(path, lineWidth);
    }

    public override void LeaveAajf(GraphicsPath2 path)
    {
        writer.GetSection().FinishPath();
    }

    public override void VisitHk(EditableImage image)
    {
        // Transform may return null, and then nothing is written for the image.
        image = image.Transform(this, cache, false, false);
        if (image != null)
            writer.GetSection().WriteImage(image);
    }

    public override void VisitPty(LabeledPoint point)
    {
        writer.WriteEntry(point);
    }

    public RecordMetadata GetPage()
    {
        return writer.GetRoot();
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }
}
