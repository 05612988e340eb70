/*
 * Models a horizontal rule built on TimestampedElement, supplying only its tag name and a Clone
 * that copies every attribute.
 */
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class HorizontalRule : TimestampedElement {
  public override string TagName { get { return Resources.TagNames.HorizontalRule; } }

  public override HtmlNode Clone() {
    HorizontalRule clone = new HorizontalRule();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
