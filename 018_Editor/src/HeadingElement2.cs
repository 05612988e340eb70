/*
 * Heading element in the Flow and Heading categories whose children are restricted to
 * HeadingElement. Attribute sync does nothing, and cloning copies attributes only.
 */
using System;

internal sealed class HeadingElement2 : Element3
{
    public HeadingElement2()
    {
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069089871); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Heading; }
    }

    protected internal override void SyncAttributes(ISerializationOptions options)
    {
    }

    /// <summary>
    /// A null child throws, and the exact runtime type must be HeadingElement, so its subclasses
    /// are refused too. The error message includes the rejected type's name.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        if (child == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069089972));
        }
        if (child.GetType() != typeof(HeadingElement))
        {
            throw new ArgumentException(string.Format(StringResolver.GetString(-1069089959), child.GetType().Name), StringResolver.GetString(-1069090027));
        }
    }

    public override HtmlNode CloneNode()
    {
        HeadingElement2 clone = new HeadingElement2();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
}
