/*
 * Holds a list definition node's two typed values outside its attribute collection: an indent
 * length and a numbering factor of at least 1. FromAttributes parses them from the NumIdRuleName
 * and IndentRuleName attributes and copies the rest. SetAttributesCore writes each value back when
 * it differs from its default or when its attribute already exists. Clone copies both fields and
 * every other attribute. Both rule names are excluded from the raw copies, so the fields alone
 * decide what is serialized.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using System;
using System.Globalization;

/// <summary>
/// Represents the bullets or numberings in block listings.
/// </summary>
internal sealed class LengthStyle : StyleBase
{
    private Length length;

    /// <summary>
    /// Starts at 1, and both the Factor setter and FromAttributes refuse 0, so it stays within 1 to
    /// 255.
    /// </summary>
    private byte factor;

    /// <summary>
    /// Initializes a new instance of the <see cref="LengthStyle"/>
    /// class.
    /// </summary>
    public LengthStyle()
    {
        this.factor = 1;
    }

    /// <summary>
    /// Gets or sets the indent length.
    /// </summary>
    public Length Length
    {
        get
        {
            return this.length;
        }

        set
        {
            this.length = value;
        }
    }

    /// <summary>
    /// Gets or sets the list identifier.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Occurs in case of value = 0.</exception>
    public byte Factor
    {
        get
        {
            return this.factor;
        }

        set
        {
            if (value == 0)
            {
                throw new ArgumentOutOfRangeException(Resources.NumIdSetterExceptionMessage, value, Resources.NumIdSetterOccurenceLocation);
            }

            this.factor = value;
        }
    }

    public override string Name => Constants.ListDefinitionNodeName;

    public override ElementCategory NodeCategory => ElementCategory.None;

    protected internal override void SetAttributesCore(ISerializationOptions options)
    {
        // The default factor 1 is omitted unless the attribute is already present; a factor of 3,
        // for example, writes "3".
        if (this.factor > 1 || this.Attributes.Contains(Constants.NumIdRuleName))
        {
            this.Attributes.SetAttribute(Constants.NumIdRuleName, this.factor.ToString());
        }

        // A unitless zero length counts as the default and is skipped unless the indent attribute
        // already exists.
        if (!this.length.IsUnitlessZero || this.Attributes.Contains(Constants.IndentRuleName))
        {
            this.Attributes.SetAttribute(Constants.IndentRuleName, this.length.SerializeDefault());
        }
    }

    /// <summary>
    /// Clones the current node along with its attributes.
    /// </summary>
    /// <returns>A cloned <see cref="LengthStyle"/> instance.</returns>
    public override HtmlNode Clone()
    {
        LengthStyle node = new LengthStyle();
        node.length = this.length;
        node.factor = this.factor;
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), node.GetAttributes(), new string[] { Constants.NumIdRuleName, Constants.IndentRuleName });
        return node;
    }

    internal static LengthStyle FromAttributes(AttributeCollection source)
    {
        LengthStyle node = new LengthStyle();
        if (CollectionHelpers.IsEmpty<INamedValue>(source))
        {
            return node;
        }

        byte numId;
        // Surrounding whitespace is allowed, so " 4 " gives 4; "0", a signed value, a value above
        // 255 or a missing attribute leaves the factor at 1.
        if (Byte.TryParse(source.GetAttributeValue(Constants.NumIdRuleName),
            NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out numId) && numId > 0)
        {
            node.factor = numId;
        }

        Length parsedLength;
        if (Length.TryParse(source.GetAttributeValue(Constants.IndentRuleName), out parsedLength))
        {
            node.length = parsedLength;
        }

        AttributeCollection.CopyAttributesExcept(source, node.GetAttributes(), new string[] { Constants.NumIdRuleName, Constants.IndentRuleName });
        return node;
    }
}
