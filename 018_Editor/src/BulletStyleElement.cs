/*
 * Models a list item whose bullet shape is kept in a typed field instead of in its attribute
 * collection. FromAttributes parses the list-style attribute into that field and copies every
 * other attribute. SetAttributesCore writes the field back as a lowercased enum name before
 * serialization. Clone copies the field and all other attributes. The list-style attribute is left
 * out of both raw copies, so the field alone decides what is written.
 */
using System;

/// <summary>
/// Represents a list item which carries the bullet style of the list.
/// </summary>
internal sealed class BulletStyleElement : FlowElementBase
{
    /// <summary>
    /// Defaults to NotSet (0) until it is assigned or parsed, and SetAttributesCore writes it out
    /// under ListStyleRuleName.
    /// </summary>
    private BulletShape style;

    /// <summary>
    /// Constructs new instance of <see cref="BulletStyleElement"/> class.
    /// </summary>
    public BulletStyleElement()
    {
    }

    /// <summary>
    /// Gets or sets the <see cref="BulletShape"/> of this list item.
    /// </summary>
    public BulletShape Style
    {
        get { return style; }
        set { style = value; }
    }

    public override string Name => Constants.ListItemNodeName;

    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
        // Writes when a shape is set, and also when the attribute already exists, so an unset
        // style overwrites an existing attribute with "notset"; with neither condition true, no
        // attribute is added.
        if (style != BulletShape.NotSet || (style == BulletShape.NotSet && Attributes.Contains(Constants.ListStyleRuleName)))
        {
            Attributes.SetAttribute(Constants.ListStyleRuleName, style.ToString().ToLowerInvariant());
        }
    }

    /// <summary>
    /// Clones the current node along with its attributes.
    /// </summary>
    /// <returns>A cloned <see cref="BulletStyleElement"/> instance.</returns>
    public override HtmlNode Clone()
    {
        BulletStyleElement node = new BulletStyleElement();
        node.style = style;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), node.GetAttributes(), new string[] { Constants.ListStyleRuleName });
        return node;
    }

    internal static BulletStyleElement FromAttributes(AttributeCollection attributes)
    {
        BulletStyleElement result = new BulletStyleElement();
        // An empty collection yields an item with Style NotSet and no attributes.
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return result;
        }

        string value = attributes.GetAttributeValue(Constants.ListStyleRuleName);
        if (!StringHelpers.IsBlank(value))
        {
            // An unrecognised value leaves Style at NotSet, and the copy below still drops the raw
            // attribute.
            BulletShape? shape = ParseStyle(value);
            if (shape.HasValue)
            {
                result.Style = shape.Value;
            }
        }

        AttributeCollection.CopyAttributesExcept(attributes, result.GetAttributes(), new string[] { Constants.ListStyleRuleName });
        return result;
    }

    private static BulletShape? ParseStyle(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            return null;
        }

        // Matching is trimmed and case-insensitive against the enum names, so " Square " gives
        // Square; NotSet is never returned.
        string trimmed = value.Trim();
        if (trimmed.Equals(BulletShape.Disc.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return BulletShape.Disc;
        }

        if (trimmed.Equals(BulletShape.Circle.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return BulletShape.Circle;
        }

        if (trimmed.Equals(BulletShape.Square.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return BulletShape.Square;
        }

        if (trimmed.Equals(BulletShape.Triangle.ToString(), StringComparison.OrdinalIgnoreCase))
        {
            return BulletShape.Triangle;
        }

        return null;
    }

    internal enum BulletShape : byte
    {
        NotSet = 0,
        Disc = 1,
        Circle = 2,
        Square = 3,
        Triangle = 4
    }
}
