/// <summary>
/// Groups child content nodes: Accept sends an opening call with this node's resource, forwards the
/// writer to each child in order, then sends a closing call; Layout threads the same scene and
/// state by reference through every child.
/// </summary>
internal sealed class CompositeNode3 : ContentNode
{
    internal override void Accept(IPathWriter pdfContentOutput)
    {
        pdfContentOutput.__nf8749dcca740b1efa6a62a58(GetResource());
        foreach (ContentNode item in this)
        {
            item.Accept(pdfContentOutput);
        }

        pdfContentOutput.__ndde08afea74faf10e669ac73();
    }

    internal override void Layout(ref ActionReader scene, ref AttributeSet state)
    {
        foreach (ContentNode item in this)
        {
            item.Layout(ref scene, ref state);
        }
    }
}
