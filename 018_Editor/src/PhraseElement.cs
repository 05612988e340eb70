/*
 * Element with a fixed tag name in the Flow and Phrasing categories that admits only phrasing
 * children. Attribute sync does nothing, and cloning copies attributes without children.
 */
using System;

internal sealed class PhraseElement : Element3
{
    public PhraseElement()
    {
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069104050); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    /// <summary>
    /// A null child throws. Otherwise the child's Category must include the Phrasing flag, so an
    /// InlineElement3 (Flow | Phrasing) passes while a HeadingElement2 (Flow | Heading) throws,
    /// with a message naming both tags in upper case.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069103155));
        }
        HtmlNode node = (HtmlNode)(object)child;
        if ((node.Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(
                    StringResolver.GetString(-1069104717),
                    StringResolver.GetString(-1069104363),
                    StringResolver.GetString(-1069104050).ToUpperInvariant(),
                    node.TagName.ToUpperInvariant(),
                    node.Category),
                StringResolver.GetString(-1069103142));
        }
    }

    protected internal override void SyncAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        PhraseElement clone = new PhraseElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
}
