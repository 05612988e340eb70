/*
 * Models a line break built on SectioningElementBase, supplying only its tag name and a Clone that
 * copies every attribute.
 */
using Resources = GalnoRas.Editor.HtmlCss.Resources;

internal sealed class LineBreak : SectioningElementBase {
  public override string TagName { get { return Resources.Strings.TagNames.LineBreak; } }

  public override HtmlNode Clone() {
    LineBreak clone = new LineBreak();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
