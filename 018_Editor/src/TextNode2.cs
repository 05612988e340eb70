/// <summary>
/// Holds a run of text as flow and phrasing content and reports that text as its TagName. It
/// accepts any child, writes no attributes, and clones by copying the text and attributes.
/// </summary>
internal sealed class TextNode2 : Element3 {
  private string text;

  public TextNode2(string content) {
    this.text = content;
  }

  public override string TagName { get { return this.text; } }

  public override ElementCategory Category { get { return ElementCategory.Flow | ElementCategory.Phrasing; } }

  protected internal override void PrependText<T>(T data) {
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    TextNode2 clone = new TextNode2(this.text);

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
