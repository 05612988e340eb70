using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

/// <summary>
/// Represents a measure value consisting of a numeric value and a measurement unit.
/// </summary>
internal sealed class CssLength4 : IEquatable<CssLength4>
{
    /// <summary>
    /// Stores the value.
    /// </summary>
    private float number = -1;

    /// <summary>
    /// Stores the unit.
    /// </summary>
    private LengthUnit lengthUnit;

    /// <summary>
    /// Stores the inherit flag.
    /// </summary>
    private bool inherit;

    /// <summary>
    /// Stores the auto flag.
    /// </summary>
    private bool auto;

    /// <summary>
    /// Initializes a new instance of the <see cref="CssLength4"/> class.
    /// </summary>
    /// <param name="value">A value.</param>
    /// <param name="unit">A unit.</param>
    /// <param name="isAuto">auto</param>
    /// <param name="isInherit">inherit</param>
    public CssLength4(float value, LengthUnit unit, bool isAuto, bool isInherit)
    {
        // The value is stored as given; -1 is only the field default and is overwritten here, so
        // no constructor path leaves the sentinel.
        number = value;
        lengthUnit = unit;
        auto = isAuto;
        inherit = isInherit;
    }

    /// <summary>
    /// Gets the numeric value.
    /// </summary>
    /// <returns>
    /// The numeric value.
    /// </returns>
    public float GetValue()
    {
        return number;
    }

    /// <summary>
    /// Sets the numeric value.
    /// </summary>
    /// <param name="value">The numeric value.</param>
    public void SetValue(float value)
    {
        number = value;
    }

    /// <summary>
    /// Gets the measurement unit.
    /// </summary>
    /// <value>
    /// The measurement unit.
    /// </value>
    public LengthUnit GetUnit()
    {
        return lengthUnit;
    }

    /// <summary>
    /// Sets the measurement unit.
    /// </summary>
    /// <param name="unit">The measurement unit.</param>
    public void SetUnit(LengthUnit unit)
    {
        lengthUnit = unit;
    }

    /// <summary>
    /// Gets the inherit value.
    /// </summary>
    /// <value>The inherit value.</value>
    public bool GetInherit()
    {
        return inherit;
    }

    /// <summary>
    /// Sets the inherit value.
    /// </summary>
    /// <param name="value">The inherit value.</param>
    public void SetInherit(bool value)
    {
        inherit = value;
    }

    /// <summary>
    /// Gets the auto value.
    /// </summary>
    /// <value>The auto value.</value>
    public bool GetAuto()
    {
        return auto;
    }

    /// <summary>
    /// Sets the auto value.
    /// </summary>
    /// <param name="value">The auto value.</param>
    public void SetAuto(bool value)
    {
        auto = value;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public override bool Equals(object other)
    {
        return Equals(other as CssLength4);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public bool Equals(CssLength4 other)
    {
        if (other == null)
        {
            return false;
        }

        // Two auto lengths are equal whatever their number or unit, so an auto value may carry any
        // leftover number.
        if ((GetAuto() && other.GetAuto()))
        {
            return true;
        }

        // Inherit is checked after auto, and two inherit lengths are likewise equal regardless of
        // number and unit; one auto and one inherit fall through to the unit and value comparison.
        if ((GetInherit() && other.GetInherit()))
        {
            return true;
        }

        // float.Equals treats NaN as equal to NaN, unlike ==, so two NaN lengths with the same
        // unit compare equal here.
        return GetUnit() == other.GetUnit() && GetValue().Equals(other.GetValue());
    }

    /// <summary>
    /// Retrieves a String representation of the object.
    /// </summary>
    /// <returns>String representation of the object.</returns>
    public override string ToString()
    {
        // Auto wins over inherit when both flags are set, matching the order used in Equals.
        if (GetAuto())
            return StringDecoder2.GetString(1580722351);
        if (GetInherit())
            return StringDecoder2.GetString(1580722336);

        string unit;
        LengthUnit unitType = GetUnit();
        switch (unitType)
        {
            case LengthUnit.Points:
                unit = StringDecoder2.GetString(1580709982);
                break;
            case LengthUnit.Ems:
                unit = StringDecoder2.GetString(1580722358);
                break;
            case LengthUnit.Exs:
                unit = StringDecoder2.GetString(1580723017);
                break;
            case LengthUnit.Percents:
                unit = StringDecoder2.GetString(1580711229);
                break;
            case LengthUnit.Pixels:
                unit = StringDecoder2.GetString(1580723008);
                break;
            case LengthUnit.Inches:
                unit = StringDecoder2.GetString(1580723035);
                break;
            case LengthUnit.Centimeters:
                unit = StringDecoder2.GetString(1580723026);
                break;
            case LengthUnit.Millimeters:
                unit = StringDecoder2.GetString(1580723045);
                break;
            case LengthUnit.Picas:
                unit = StringDecoder2.GetString(1580723068);
                break;
            // Any unit without a case, including a value cast from an out-of-range integer, makes
            // ToString throw instead of printing.
            default:
                throw new ArgumentOutOfRangeException(string.Format(
                    CultureInfo.InvariantCulture, 
                    StringDecoder2.GetString(1580723063), 
                    GetUnit()));
        }

        // The number is formatted with the invariant culture, so the decimal separator never
        // depends on the thread culture.
        return string.Format(
            CultureInfo.InvariantCulture, 
            StringDecoder2.GetString(1580699451), 
            GetValue(), 
            unit);
    }

    /// <summary>
    /// Tries to convert the value to Em units. This is not possible
    /// when the unit is Em, Ex or Percents.
    /// </summary>
    /// <param name="emSize">Current em size.</param>
    /// <returns>True if the value was converted.</returns>
    internal bool TryConvertToEm(float emSize)
    {
        // Em, Ex and Percents are relative units, so they cannot be divided by an absolute em
        // size; the length is left unchanged and false is returned.
        if (GetUnit() == LengthUnit.Ems || 
            GetUnit() == LengthUnit.Exs || 
            GetUnit() == LengthUnit.Percents)
        {
            return false;
        }

        // This mutates the instance in place and does not look at the auto or inherit flags; call
        // Clone first to keep the original. The unit is replaced without a per-unit factor, so
        // e.g. 24 points with emSize 12 becomes 2 em only when emSize is given in the same unit as
        // the value.
        SetUnit(LengthUnit.Ems);
        // An emSize of zero gives infinity or NaN rather than an exception, since this is float
        // division.
        SetValue(GetValue() / emSize);
        return true;
    }

    /// <summary>
    /// Clones the measure value.
    /// </summary>
    /// <returns>
    /// The cloned measure value.
    /// </returns>
    internal CssLength4 Clone()
    {
        // Fields are copied directly, so the clone is independent of later setter calls on this
        // instance.
        return new CssLength4(number, lengthUnit, auto, inherit);
    }
}

/// <summary>
/// Checks selected elements of a document and collects warnings for them.
/// </summary>
internal sealed class ElementRules : ProviderBase3, IRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ElementRules"/> class.
    /// </summary>
    public ElementRules()
        : base(StringDecoder2.GetString(1580487109), StringDecoder2.GetString(1580487135))
    {
        SetTitle(StringDecoder2.GetString(1580487140));
        SetTags(new[]
        {
            StringDecoder2.GetString(1580565531),
            StringDecoder2.GetString(1580592362),
            StringDecoder2.GetString(1580487071),
            StringDecoder2.GetString(1580487058),
            StringDecoder2.GetString(1580487073),
            StringDecoder2.GetString(1580487094)
        });
    }

    /// <summary>
    /// Checks the selected elements of the document and collects the warnings.
    /// </summary>
    /// <param name="document">the document to check.</param>
    /// <returns>an IList of warnings.</returns>
    internal override IList<EncodingSource> GetChildren(Document8 document)
    {
        string name = null;
        ContentWrapper2 elemData = null;
        List<EncodingSource> warnings = new List<EncodingSource>();

        // The selector is built from the same tag list set in the constructor, so adding a tag
        // there also makes it queried here.
        var elements =
            document.QuerySelectorAll(
                string.Join(StringDecoder2.GetString(1580704150), GetTags())).Select(n => (DomElement)n);

        foreach (var element in elements)
        {
            elemData = new ContentWrapper2(element);

            // Tag names are lower-cased because the comparisons below use lower-case strings.
            name = element.TagName.ToLower();

            if (name == StringDecoder2.GetString(1580565531))
            {
                var value = new ContentLinkSource().Check(element, true);
                // The attribute warning is added at most once per element, before the individual
                // results from the check.
                if (value.Any() && !element.HasAttribute(StringDecoder2.GetString(1580717654)))
                {
                    warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486727), elemData));
                }

                foreach (IFormatOptions val in value)
                {
                    warnings.Add(new EncodingSource(this, val));
                }
            }
            else if (name == StringDecoder2.GetString(1580487094))
            {
                if (new ElementItemProvider().Check(element, true).Any())
                {
                    warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486742), elemData));
                }
            }
            else if (name == StringDecoder2.GetString(1580592362)
                || name == StringDecoder2.GetString(1580487058)
                || name == StringDecoder2.GetString(1580487073))
            {
                string shape = element.GetAttribute(StringDecoder2.GetString(1580698809));
                // Elements of this shape get only the alternate-text check; all other shapes get
                // the candidate and label checks, which follow the IsEnabled setting rather than
                // always passing true.
                if (shape == StringDecoder2.GetString(1580688911))
                {
                    if (new MissingAltReport().Check(element, true).Any() && !element.HasAttribute(StringDecoder2.GetString(1580717654)))
                    {
                        warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486780), elemData));
                    }
                }
                else
                {
                    foreach (IFormatOptions wrn in new CandidateProvider().Check(element, IsEnabled()))
                    {
                        warnings.Add(new EncodingSource(this, wrn));
                    }

                    foreach (IFormatOptions wrn in new LabelForValidator().Check(element, IsEnabled()))
                    {
                        warnings.Add(new EncodingSource(this, wrn));
                    }
                }
            }

            // A second, independent pass over the same element; an element can collect warnings
            // from both branch groups.
            name = element.TagName.ToLower();

            if (name == StringDecoder2.GetString(1580487058))
            {
                // The warning is raised when no descendant of the given tag carries the attribute,
                // including when there are no such descendants at all.
                if (!element.GetElementsByTagName(StringDecoder2.GetString(1580539875)).Where(p => p.HasAttribute(StringDecoder2.GetString(1580486964))).Any())
                {
                    warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486662), elemData));
                }
            }
            else if (name == StringDecoder2.GetString(1580592362))
            {
                var type = element.GetAttribute(StringDecoder2.GetString(1580698809));

                if (new[] { StringDecoder2.GetString(1580487071), StringDecoder2.GetString(1580486674), StringDecoder2.GetString(1580486689), StringDecoder2.GetString(1580669769), StringDecoder2.GetString(1580696739), StringDecoder2.GetString(1580472800) }.Contains(type))
                {
                    if (!element.HasAttribute(StringDecoder2.GetString(1580704460)))
                    {
                        warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486709), elemData));
                    }
                }
                else if (type == StringDecoder2.GetString(1580486855) && !element.HasAttribute(StringDecoder2.GetString(1580486868)))
                {
                    warnings.Add(new EncodingSource(this, StringDecoder2.GetString(1580486890), elemData));
                }
            }
        }

        // An empty list is returned when no element matches or none produces a warning.
        return warnings;
    }
}
