/*
 * Models a generic flow container that accepts any child without checks and adds nothing at
 * serialization. Clone copies all attributes by passing no exclusion list.
 */
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class Division : Element3 {
  public override string TagName { get { return Resources.TagNames.Division; } }

  public override ElementCategory Category { get { return ElementCategory.Flow; } }

  protected internal override void PrependText<T>(T data) {
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    Division clone = new Division();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
