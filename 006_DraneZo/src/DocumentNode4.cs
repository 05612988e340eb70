/*
 * Holds seven syntax parts of one node and writes them out in a fixed order, with the node's child
 * view placed right after the leading part. ToText walks the node's tree depth first and collects
 * only the text of escaped, inline and TextNode11 nodes. Other node kinds add nothing to the
 * result.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

[Priority(PriorityLevel.High)]
[ComVisible(true)]
internal sealed class DocumentNode4 : OperationBase
{
    private readonly ParseNode trailing;

    private readonly ParseNode leading;

    private readonly ParseNode primary;

    private readonly Filter3 metadata;

    private readonly Converter location;

    private readonly ParseNode secondary;

    /// <summary>
    /// The constructor is private, so instances come only from Create.
    /// </summary>
    private DocumentNode4(DocumentSaver saver, ParseNode leading, ParseNode primary, ParseNode secondary, Filter3 metadata, Converter location, ParseNode trailing) : base(saver)
    {
        this.primary = primary;
        this.leading = leading;
        this.secondary = secondary;
        this.metadata = metadata;
        this.location = location;
        this.trailing = trailing;
    }

    internal override string GetKindName()
    {
        return StringTable5.Lookup(-845065997);
    }

    internal static DocumentNode4 Create(DocumentSaver saver, ParseNode leading, ParseNode primary, ParseNode secondary, Filter3 metadata, Converter location, ParseNode trailing)
    {
        return new DocumentNode4(saver, leading, primary, secondary, metadata, location, trailing);
    }

    public override void Accept(IResultVisitor visitor)
    {
        visitor.VisitWyf(this);
    }

    protected override void WriteChildren(IndentWriter writer)
    {
        // The output text follows the order of these writes, so reordering them changes what is
        // produced.
        this.leading.WriteTo(writer);
        this.GetChildView().WriteTo(writer);
        this.primary.WriteTo(writer);
        this.secondary.WriteTo(writer);
        this.metadata.WriteTo(writer);
        this.location.WriteTo(writer);
        this.trailing.WriteTo(writer);
    }

    public Filter3 GetMetadata()
    {
        return this.metadata;
    }

    public Converter GetLocation()
    {
        return this.location;
    }

    public string ToText()
    {
        using (Subscription walker = new Subscription(this, Codec2.DepthFirst))
        {
            System.IO.StringWriter writer = new System.IO.StringWriter();
            for (TreeNode node = walker.Next(); node != null; node = walker.Next())
            {
                // Any other node kind is skipped and writes nothing.
                if (node is EscapedNode || node is InlineNode || node is TextNode11)
                {
                    node.WriteTo((System.IO.TextWriter)writer);
                }
            }
            // The using block disposes the walker after the text has been taken.
            return writer.ToString();
        }
    }
}
