/*
 * Models a column element whose span count is held in a short field, defaulting to 1, and mirrored
 * into the span attribute. FromAttributes parses the attribute into the field and WriteMarkup
 * writes it back, while children must be flow content.
 */
using System;
using System.Globalization;
using Resources = GalnoRas.Editor.HtmlCss.Resources.Strings;

internal sealed class ColumnSpan : Element3 {
  private short span;

  public ColumnSpan() {
    this.span = 1;
  }

  public short GetSpan() {
    return this.span;
  }

  public void SetSpan(short value) {
    this.span = value;
  }

  public override string TagName { get { return Resources.TagNames.Column; } }

  public override ElementCategory Category { get { return ElementCategory.None; } }

  protected internal override void PrependText<T>(T data) {
    if (ValueValidator2.IsNull(data)) {
      throw new ArgumentNullException(Resources.Exceptions.ColumnContent);
    }

    HtmlNode node = data as HtmlNode;
    // Only nodes whose category includes Flow are accepted. Otherwise the message names the
    // expected category, this element, and the offending tag and category.
    if ((node.Category & ElementCategory.Flow) != ElementCategory.Flow) {
      string message = string.Format(Resources.Exceptions.ParagraphAppendInvalidCategory,
          Resources.Words.Flow, Resources.Words.Column, node.TagName.ToUpperInvariant(), node.Category);
      throw new ArgumentException(message, Resources.ParamNames.Column);
    }
  }

  protected internal override void WriteMarkup(ISerializationOptions writer) {
    // The default of 1 is omitted unless a span attribute already exists, in which case it is
    // overwritten.
    if (this.span != 1 || this.Attributes.Contains(Resources.AttributeNames.Span)) {
      this.Attributes.SetAttribute(Resources.AttributeNames.Span, this.span.ToString());
    }
  }

  public override HtmlNode Clone() {
    ColumnSpan clone = new ColumnSpan();
    clone.span = this.span;

    AttributeCollection.CopyAttributesExcept(this.GetAttributes(), clone.GetAttributes(), new string[] { Resources.AttributeNames.Span });

    return clone;
  }

  internal static ColumnSpan FromAttributes(AttributeCollection value) {
    ColumnSpan result = new ColumnSpan();

    if (CollectionHelpers.IsEmpty<INamedValue>(value)) {
      return result;
    }

    short parsedSpan;
    // A missing or unparsable value, or one outside the short range such as "40000", fails to
    // parse and leaves the span at 1.
    if (short.TryParse(value.GetAttributeValue(Resources.AttributeNames.Span), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedSpan)) {
      result.SetSpan(parsedSpan);
    }

    AttributeCollection.CopyAttributesExcept(value, result.GetAttributes(), new string[] { Resources.AttributeNames.Span });

    return result;
  }
}
