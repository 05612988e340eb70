/*
 * Models a comment node that keeps its text in the comment field and adds no attributes at
 * serialization, since WriteMarkup does nothing. Clone copies the text and all attributes.
 */
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed partial class CommentNode : StringContentElement {
  public CommentNode() { }

  public CommentNode(string content) : base(content) { }

  public override string TagName { get { return Resources.Strings.TagNames.Comment; } }

  public override ElementCategory Category { get { return ElementCategory.None; } }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    CommentNode clone = new CommentNode();
    clone.comment = this.comment;

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
