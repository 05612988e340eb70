/// <summary>
/// Markup node that reports a fixed label and no description, building its document lazily.
/// </summary>
internal sealed class LabeledNode4 : XmlElementBuilder
{
    private string label;

    protected LabeledNode4(Node10 node, string label) : base(node)
    {
        this.label = label;
    }

    public override string GetLabel()
    {
        return label;
    }

    public override string GetDescription()
    {
        return null;
    }

    internal override void MergeFrom(Node10 node)
    {
        // Builds the document on first use so merging and appending have a target; later calls
        // skip this.
        if (cmoy == null)
        {
            BuildDocument();
        }

        base.MergeFrom(node);
    }

    internal override void AppendChars(char[] buffer, int offset, int count, ParseContext context, IViewportInfo viewport)
    {
        if (cmoy == null)
        {
            BuildDocument();
        }

        base.AppendChars(buffer, offset, count, context, viewport);
    }

    /// <summary>
    /// Transform that wraps each node in a LabeledNode4 carrying the same label; it can reach the
    /// protected constructor because it is nested.
    /// </summary>
    internal sealed class LabelRewriter : ResourceCatalog3.ResourceTransform
    {
        private string label;

        public LabelRewriter(string label)
        {
            this.label = label;
        }

        public override Node10 Transform(Node10 node)
        {
            return new LabeledNode4(node, label);
        }
    }
}
