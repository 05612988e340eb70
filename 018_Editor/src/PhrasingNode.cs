/*
 * Element in both the flow and phrasing categories. Its PrependText admits only children carrying
 * the Phrasing bit and reports failure with the same message format as HtmlNode.ValidateCategory.
 */
using System;

/// <summary>
/// Element that accepts phrasing content only.
/// </summary>
internal sealed class PhrasingNode : Element3
{
    public PhrasingNode()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069096504); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069096506));
        }
        // Only the Phrasing bit is tested, so a Flow|Phrasing child (18) passes while a Flow-only
        // child (2) throws. A null child throws earlier with ArgumentNullException.
        if ((((HtmlNode)child).Category & ElementCategory.Phrasing) != ElementCategory.Phrasing)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), StringResolver.Resolve(-1069104363), StringResolver.Resolve(-1069096504).ToUpperInvariant(), ((HtmlNode)child).TagName.ToUpperInvariant(), ((HtmlNode)child).Category),
                StringResolver.Resolve(-1069096493));
        }
    }

    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
    }

    /// <summary>
    /// The copy receives the attributes only.
    /// </summary>
    public override HtmlNode CloneNode()
    {
        PhrasingNode copy = new PhrasingNode();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
