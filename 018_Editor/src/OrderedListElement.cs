/*
 * Models an ordered list with three settings kept as fields: a numbering style, a flag that hides
 * the marker, and a start value that defaults to 1. Parse reads them from an attribute collection
 * and skips invalid or unknown values. WriteAttributes writes them back under the three names in
 * OwnAttributes. Clone and Parse exclude those names when copying the remaining attributes, so the
 * fields are the only source of them. ParseNumbering maps '1', 'i', 'I', 'a' or 'A' to a style,
 * and GetMarker maps a style back to that character.
 */
using System;
using System.ComponentModel;
using System.Globalization;

internal sealed partial class OrderedListElement : FlowElementBase
{
    /// <summary>
    /// Attribute names written from the fields; they are skipped whenever other attributes are
    /// copied.
    /// </summary>
    private static readonly string[] OwnAttributes = new string[]
    {
        StringResolver.bsm(-1069073420),
        StringResolver.bsm(-1069092326),
        StringResolver.bsm(-1069118614)
    };

    private NumberingStyle numbering;
    private bool suppressMarker;
    private short startValue;

    public OrderedListElement()
    {
        // 1 is the default start; WriteAttributes treats it as the default and leaves it out.
        startValue = 1;
    }

    public OrderedListElement(NumberingStyle numbering)
    {
        startValue = 1;
        // Only defined enum values are stored; an undefined value cast to NumberingStyle throws
        // and reports that value.
        if (Enum.IsDefined(typeof(NumberingStyle), numbering))
        {
            this.numbering = numbering;
            return;
        }
        throw new InvalidEnumArgumentException(StringResolver.bsm(-1069073420), (int)numbering, typeof(NumberingStyle));
    }

    public NumberingStyle GetNumbering()
    {
        return numbering;
    }

    public void SetNumbering(NumberingStyle value)
    {
        if (Enum.IsDefined(typeof(NumberingStyle), value))
        {
            numbering = value;
            return;
        }
        throw new InvalidEnumArgumentException(StringResolver.bsm(-1069049665), (int)value, typeof(NumberingStyle));
    }

    public char GetMarker()
    {
        // Each of the five handled styles maps to one marker character; any other style value
        // throws.
        switch (GetNumbering())
        {
            case NumberingStyle.ArabicNumbers:
                return '1';
            case NumberingStyle.LowercaseRoman:
                return 'i';
            case NumberingStyle.UppercaseRoman:
                return 'I';
            case NumberingStyle.LowercaseLetter:
                return 'a';
            case NumberingStyle.UppercaseLetter:
                return 'A';
            default:
                throw new InvalidEnumArgumentException();
        }
    }

    public bool GetSuppressMarker()
    {
        return suppressMarker;
    }

    public void SetSuppressMarker(bool value)
    {
        suppressMarker = value;
    }

    public short GetStartValue()
    {
        return startValue;
    }

    public void SetStartValue(short value)
    {
        startValue = value;
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069092309);
    }

    protected internal override void WriteAttributes(ISerializationOptions options)
    {
        // The marker is written when the style is not arabic, or when it is arabic and the
        // attribute already exists. So a default list with no such attribute gets none, while an
        // existing attribute is kept in step.
        if (numbering != NumberingStyle.ArabicNumbers
            || numbering == NumberingStyle.ArabicNumbers && Attributes.Contains(StringResolver.bsm(-1069073420)))
        {
            Attributes.SetAttribute(StringResolver.bsm(-1069073420), GetMarker().ToString());
        }
        // Only a true flag and a start other than 1 are written; e.g. a start of 5 writes "5" and
        // a start of 1 writes nothing.
        if (suppressMarker)
        {
            Attributes.ReplaceAttribute(new ListStyleName(StringResolver.bsm(-1069092326), suppressMarker));
        }
        if (startValue != 1)
        {
            Attributes.ReplaceAttribute(new CssDeclaration3(StringResolver.bsm(-1069118614), startValue.ToString()));
        }
    }

    public override HtmlNode Clone()
    {
        var copy = new OrderedListElement();
        copy.numbering = numbering;
        copy.suppressMarker = suppressMarker;
        copy.startValue = startValue;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), OwnAttributes);
        return copy;
    }

    internal static OrderedListElement Parse(AttributeCollection attributes)
    {
        var list = new OrderedListElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
            return list;

        string type = attributes.GetAttributeValue(StringResolver.bsm(-1069073420));
        if (!StringHelpers.IsBlank(type))
        {
            // An unknown value keeps the default numbering instead of failing.
            NumberingStyle? style = ParseNumbering(type);
            if (style.HasValue)
            {
                list.SetNumbering(style.Value);
            }
        }
        // Any non-null value turns marker suppression on; only a missing value leaves it off.
        if (attributes.GetAttributeValue(StringResolver.bsm(-1069092326)) != null)
        {
            list.SetSuppressMarker(true);
        }
        short start;
        // Parsing uses the invariant culture: "3" gives 3 and "-2" gives -2, while non-numeric
        // text or a number outside the short range keeps the start at 1.
        if (short.TryParse(attributes.GetAttributeValue(StringResolver.bsm(-1069118614)), NumberStyles.Integer, CultureInfo.InvariantCulture, out start))
        {
            list.SetStartValue(start);
        }
        AttributeCollection.CopyAttributesExcept(attributes, list.GetAttributes(), OwnAttributes);
        return list;
    }

    private static NumberingStyle? ParseNumbering(string value)
    {
        if (StringHelpers.IsBlank(value))
            return null;

        // After trimming, the value is compared with each marker character in turn; anything else
        // gives null.
        string trimmed = value.Trim();
        if (StringHelpers.EqualsChar(trimmed, '1'))
            return NumberingStyle.ArabicNumbers;
        if (StringHelpers.EqualsChar(trimmed, 'i'))
            return NumberingStyle.LowercaseRoman;
        if (StringHelpers.EqualsChar(trimmed, 'I'))
            return NumberingStyle.UppercaseRoman;
        if (StringHelpers.EqualsChar(trimmed, 'a'))
            return NumberingStyle.LowercaseLetter;
        if (StringHelpers.EqualsChar(trimmed, 'A'))
            return NumberingStyle.UppercaseLetter;
        return null;
    }
}
