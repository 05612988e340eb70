/*
 * Phrasing element that keeps a one-byte display code and mirrors it to one attribute.
 * FromAttributes parses that attribute into the code, SyncAttributes writes it back or removes it,
 * and CloneNode copies the code while skipping the attribute, so the field carries the setting
 * rather than the raw attribute text. Children must be phrasing content.
 */
using System;

internal sealed partial class Span : Element3
{
    public Span()
    {
    }

    /// <summary>
    /// Codes 1 and 2 map to Alternate and Verbatim; every other code reads as Default.
    /// </summary>
    public QuoteStyle Display()
    {
        switch (displayCode)
        {
            case 1:
                return QuoteStyle.Alternate;
            case 2:
                return QuoteStyle.Verbatim;
            default:
                return QuoteStyle.Default;
        }
    }

    /// <summary>
    /// Stores the style's byte value, so a style whose value is not 1 or 2 reads back as Default.
    /// </summary>
    public void Display(QuoteStyle style)
    {
        displayCode = (byte)style;
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069104333); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069104439));
        }
        HtmlNode node = (HtmlNode)(object)child;
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(
                    StringResolver.GetString(-1069104717),
                    StringResolver.GetString(-1069104363),
                    StringResolver.GetString(-1069104333).ToUpperInvariant(),
                    node.TagName.ToUpperInvariant(),
                    node.Category),
                StringResolver.GetString(-1069104442));
        }
    }

    /// <summary>
    /// A non-default style replaces the attribute, and Default removes it if present, so the
    /// attribute exists only for Alternate or Verbatim.
    /// </summary>
    protected internal override void SyncAttributes(ISerializationOptions options)
    {
        if (Display() != QuoteStyle.Default)
        {
            Attributes.ReplaceAttribute(Display());
            return;
        }
        if (Attributes.Contains(StringResolver.GetString(-1069074058)))
        {
            Attributes.Remove(StringResolver.GetString(-1069074058));
        }
    }

    public override HtmlNode CloneNode()
    {
        Span clone = new Span();
        clone.displayCode = displayCode;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { StringResolver.GetString(-1069074058) });
        return clone;
    }

    /// <summary>
    /// Null attributes give a Default span, and an unparsable value is ignored and also leaves
    /// Default. The attribute itself is never copied, so SyncAttributes regenerates it from the
    /// parsed code.
    /// </summary>
    internal static Span FromAttributes(AttributeCollection attributes)
    {
        Span span = new Span();
        if (attributes == null)
        {
            return span;
        }
        string value = attributes.GetAttributeValue(StringResolver.GetString(-1069074058));
        if (value != null)
        {
            QuoteStyle? style = QuoteStyle.TryParse(value);
            if (style.HasValue)
            {
                span.Display(style.Value);
            }
        }
        AttributeCollection.CopyAttributesExcept(attributes, span.GetAttributes(), new string[] { StringResolver.GetString(-1069074058) });
        return span;
    }
}
