/*
 * Models an inline span, itself flow and phrasing content, that checks each child it receives. A
 * null child throws ArgumentNullException and a node lacking the Phrasing category throws
 * ArgumentException. Nothing is added at serialization, and Clone copies all attributes.
 */
using System;
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class InlineSpan : Element3 {
  public override string TagName { get { return Resources.TagNames.Span; } }

  public override ElementCategory Category { get { return ElementCategory.Flow | ElementCategory.Phrasing; } }

  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
        throw new ArgumentNullException(Resources.Exceptions.SpanAppendText);
    }

    HtmlNode node = data as HtmlNode;
    // The check is on flags, so a node that is both flow and phrasing, such as an Emphasis,
    // passes.
    if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing) {
        string message = string.Format(Resources.Exceptions.ParagraphAppendInvalidCategory,
            Resources.Words.Phrasing, Resources.Words.Span, node.TagName.ToUpperInvariant(), node.Category);
        throw new ArgumentException(message, Resources.ParamNames.Span);
    }
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
  }

  public override HtmlNode Clone() {
    InlineSpan clone = new InlineSpan();

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), null);

    return clone;
  }
}
