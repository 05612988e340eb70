/*
 * Models an element that carries one optional URI-like attribute and accepts only flow-category
 * children. SetCite and Parse both check the value with Uri.TryCreate, but SetCite throws on a bad
 * value while Parse quietly drops it. WriteAttributes copies the field into the attribute
 * collection at serialization time. Clone and Parse copy every other attribute but leave that one
 * out, so the field alone decides what is written.
 */
using System;

internal sealed class CiteElement : Element3
{
    private string cite;

    public CiteElement()
    {
    }

    public string GetCite()
    {
        return cite;
    }

    /// <summary>
    /// Null clears the value. Any other string must pass Uri.TryCreate with RelativeOrAbsolute, or
    /// an ArgumentException is thrown and the previous value stays in place.
    /// </summary>
    public void SetCite(string value)
    {
        if (value == null)
        {
            cite = null;
            return;
        }
        Uri uri;
        if (!Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
            throw new ArgumentException(StringResolver.bsm(-1069103902), StringResolver.bsm(-1069103997));
        cite = value;
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069103976);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Sectioning;
    }

    /// <summary>
    /// Each child must have the Flow bit set in its category. The error message is built from this
    /// element's tag and the child's tag, both upper-cased, plus the child's category.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
            throw new ArgumentNullException(StringResolver.bsm(-1069103953));

        HtmlNode node = (HtmlNode)(object)child;
        if ((node.GetCategory() & ElementCategory.Flow) != ElementCategory.Flow)
        {
            throw new ArgumentException(
                string.Format(StringResolver.bsm(-1069104717), new object[]
                {
                    StringResolver.bsm(-1069103964),
                    StringResolver.bsm(-1069103976).ToUpperInvariant(),
                    node.GetTagName().ToUpperInvariant(),
                    node.GetCategory()
                }),
                StringResolver.bsm(-1069103951));
        }
    }

    /// <summary>
    /// Removing the attribute when the field is null stops a value cleared with SetCite(null) from
    /// staying in the collection after a parse or clone.
    /// </summary>
    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        if (cite == null)
        {
            Attributes.Remove(StringResolver.bsm(-1069104050));
            return;
        }
        Attributes.SetAttribute(StringResolver.bsm(-1069104050), cite);
    }

    public override HtmlNode Clone()
    {
        var copy = new CiteElement();
        copy.cite = cite;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(),
            new string[] { StringResolver.bsm(-1069104050) });
        return copy;
    }

    /// <summary>
    /// A malformed value is dropped instead of thrown, so the field stays null. Because the raw
    /// attribute is also left out of the copy, the value does not appear in output.
    /// </summary>
    internal static CiteElement Parse(AttributeCollection attributes)
    {
        var element = new CiteElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
            return element;

        string value = attributes.GetAttributeValue(StringResolver.bsm(-1069104050));
        Uri uri;
        if (value != null && Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
        {
            element.cite = value;
        }
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(),
            new string[] { StringResolver.bsm(-1069104050) });
        return element;
    }
}
