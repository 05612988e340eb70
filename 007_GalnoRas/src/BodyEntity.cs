/*
 * Two layout entities find their document node the same way: take the first Line child entity, go
 * to its parent node, then walk up to the nearest Body or Footnote ancestor. GetBody and
 * GetFootnote cast that result. The other methods return typed child sequences: lines, footnote
 * references and footnotes.
 */
using ZenbeMex;
using ZenbeMex.Layout;
using Node = ZenbeMex.Node;
using NodeCollection = ZenbeMex.NodeCollection;

internal sealed class BodyEntity : ResourceBase
{
    public ItemSequence<LineEntity> GetBodyChildren() => this.GetChildEntities<LineEntity>();

    public ItemSequence<FootnoteReference> GetParagraphChildren() => this.GetChildEntities<FootnoteReference>();

    public ItemSequence<FootnoteEntity> GetFootnoteChildren() => this.GetChildEntities<FootnoteEntity>();

    public Body GetBody() => (Body) this.GetParentNode();

    /// <summary>
    /// The cast in GetBody depends on this override returning the Body ancestor of the first line.
    /// </summary>
    public override Node GetParentNode() => this.GetChildEntities(LayoutEntityType.Line, true).GetFirst().GetParentNode().GetAncestor(NodeType.Body);
}

internal sealed class FootnoteEntity : ResourceBase
{
    public Footnote GetFootnote() => (Footnote) this.GetParentNode();

    public override Node GetParentNode() => this.GetChildEntities(LayoutEntityType.Line, true).GetFirst().GetParentNode().GetAncestor(NodeType.Footnote);
}
