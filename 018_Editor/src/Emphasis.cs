/*
 * Models an emphasis element, itself flow and phrasing content, whose children are limited to
 * phrasing content. Clone copies all attributes.
 */
using System;
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class Emphasis : Element3 {
  public override string TagName { get { return Resources.TagNames.Emphasis; } }

  public override ElementCategory Category { get { return ElementCategory.Flow | ElementCategory.Phrasing; } }

  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
        throw new ArgumentNullException(Resources.Exceptions.EmphasisAppendText);
    }

    HtmlNode node = data as HtmlNode;
    // The child's category must include Phrasing, so a flow-only node such as a Paragraph2 is
    // rejected. The message names the expected category, this tag, and the child's tag and
    // category.
    if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing) {
        string message = string.Format(Resources.Exceptions.ParagraphAppendInvalidCategory,
            Resources.Words.Phrasing, Resources.TagNames.Emphasis.ToUpperInvariant(), node.TagName.ToUpperInvariant(), node.Category);
        throw new ArgumentException(message, Resources.ParamNames.Emphasis);
    }
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    Emphasis clone = new Emphasis();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
