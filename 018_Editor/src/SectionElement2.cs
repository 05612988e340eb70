/*
 * Models a section element in the Sectioning category that accepts any non-null child through
 * PrependText. AppendChild always throws NotSupportedException, and serialization adds no
 * attributes.
 */
using System;
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class SectionElement2 : Element3 {
  public override string TagName { get { return Resources.TagNames.Section; } }

  public override ElementCategory Category { get { return ElementCategory.Sectioning; } }

  public override void AppendChild() {
    throw new NotSupportedException(Resources.Exceptions.SectionAppendChildMethod);
  }

  /// <summary>
  /// Only null is rejected, and no category check applies to section children.
  /// </summary>
  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
      throw new ArgumentNullException(Resources.Exceptions.SectionContent);
    }
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    SectionElement2 clone = new SectionElement2();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
