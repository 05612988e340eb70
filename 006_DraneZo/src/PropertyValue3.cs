/*
 * Wraps one value of one of ten types, chosen by which constructor runs, and converts to and from
 * those types through operators. Each constructor fills one field and its flag, and the other
 * fields keep their defaults. Getters and explicit conversions read their own field without
 * checking which type was stored, so asking for the wrong type yields that type's default, such as
 * 0 from a wrapper built from a string.
 */
using System;
using System.Collections.Generic;

internal sealed class PropertyValue3
{
    private string stringValue;
    private int intValue;
    private bool boolValue;
    private float floatValue;
    private EnumNameParser.TextAlignment textAlignmentValue;
    private EnumNameParser.VerticalAlignment2 verticalAlignmentValue;
    private EnumNameParser.FontStyle2 fontStyleValue;
    private EnumNameParser.FontWeight fontWeightValue;
    private List<Weighted> itemsValue;
    private ColorValue9 colorValue;

    /// <summary>
    /// Each constructor sets exactly one of these flags, matching the field it fills.
    /// </summary>
    private bool hasString = false;
    private bool hasInt = false;
    private bool hasBool = false;
    private bool hasFloat = false;
    private bool hasTextAlignment = false;
    private bool hasVerticalAlignment = false;
    private bool hasFontStyle = false;
    private bool hasFontWeight = false;
    private bool hasItems = false;
    private bool hasColor = false;

    public PropertyValue3(string value)
    {
        hasString = true;
        stringValue = value;
    }

    public PropertyValue3(bool value)
    {
        hasBool = true;
        boolValue = value;
    }

    public PropertyValue3(int value)
    {
        hasInt = true;
        intValue = value;
    }

    public PropertyValue3(float value)
    {
        hasFloat = true;
        floatValue = value;
    }

    public PropertyValue3(EnumNameParser.TextAlignment value)
    {
        hasTextAlignment = true;
        textAlignmentValue = value;
    }

    public PropertyValue3(EnumNameParser.VerticalAlignment2 value)
    {
        hasVerticalAlignment = true;
        verticalAlignmentValue = value;
    }

    public PropertyValue3(EnumNameParser.FontStyle2 value)
    {
        hasFontStyle = true;
        fontStyleValue = value;
    }

    public PropertyValue3(EnumNameParser.FontWeight value)
    {
        hasFontWeight = true;
        fontWeightValue = value;
    }

    public PropertyValue3(List<Weighted> value)
    {
        hasItems = true;
        itemsValue = value;
    }

    public PropertyValue3(ColorValue9 value)
    {
        hasColor = true;
        colorValue = value;
    }

    /// <summary>
    /// Returns null unless the wrapper was built from a non-null string.
    /// </summary>
    public string AsString()
    {
        return stringValue;
    }

    public bool AsBool()
    {
        return boolValue;
    }

    public int AsInt()
    {
        return intValue;
    }

    public float AsFloat()
    {
        return floatValue;
    }

    /// <summary>
    /// Returns the stored text alignment, or the enum's default when another type was stored.
    /// </summary>
    public EnumNameParser.TextAlignment GetDomValue()
    {
        return textAlignmentValue;
    }

    public EnumNameParser.VerticalAlignment2 GetStyleValue()
    {
        return verticalAlignmentValue;
    }

    public EnumNameParser.FontStyle2 GetShapeValue()
    {
        return fontStyleValue;
    }

    /// <summary>
    /// Returns the stored font weight, or the enum's default when another type was stored.
    /// </summary>
    public EnumNameParser.FontWeight GetColorValue()
    {
        return fontWeightValue;
    }

    public List<Weighted> GetItems()
    {
        return itemsValue;
    }

    public ColorValue9 GetElement()
    {
        return colorValue;
    }

    /// <summary>
    /// Reference-typed targets map a null wrapper to null instead of throwing.
    /// </summary>
    public static explicit operator string(PropertyValue3 var)
    {
      return var == null ? null : var.AsString();
    }

    /// <summary>
    /// Value-typed targets have no null, so a null wrapper throws ArgumentException; a non-null
    /// wrapper of another type gives false.
    /// </summary>
    public static explicit operator bool(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get bool value from default TypedValue.");
      return var.AsBool();
    }

    public static explicit operator int(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get int value from default TypedValue.");
      return var.AsInt();
    }

    public static explicit operator float(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get float value from default TypedValue.");
      return var.AsFloat();
    }

    /// <summary>
    /// The enum conversions behave like the int one: null throws, and a wrapper holding another
    /// type yields the enum's default value.
    /// </summary>
    public static explicit operator EnumNameParser.TextAlignment(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get CustomMeasure value from default TypedValue.");
      return var.GetDomValue();
    }

    public static explicit operator EnumNameParser.VerticalAlignment2(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get ColorStops value from default TypedValue.");
      return var.GetStyleValue();
    }

    public static explicit operator EnumNameParser.FontStyle2(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get ShapeType value from default TypedValue.");
      return var.GetShapeValue();
    }

    public static explicit operator EnumNameParser.FontWeight(PropertyValue3 var)
    {
      if (var == null)
        throw new ArgumentException("Cannot get CoordinateSize value from default TypedValue.");
      return var.GetColorValue();
    }

    /// <summary>
    /// A wrapper made from a null list also yields null here.
    /// </summary>
    public static explicit operator List<Weighted>(PropertyValue3 var)
    {
      return var == null ? null : var.GetItems();
    }

    public static explicit operator ColorValue9(PropertyValue3 var)
    {
      return var == null ? null : var.GetElement();
    }

    /// <summary>
    /// A null string converts to a null reference rather than a wrapper, so converting back with
    /// the string operator still gives null.
    /// </summary>
    public static implicit operator PropertyValue3(string value)
    {
      if (value == null)
        return null;
      return new PropertyValue3(value);
    }

    /// <summary>
    /// Value types are always wrapped. For example, converting 5 implicitly and then applying (int)
    /// gives 5, while (float) on the same wrapper gives 0.
    /// </summary>
    public static implicit operator PropertyValue3(bool value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(int value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(float value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(EnumNameParser.TextAlignment value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(EnumNameParser.VerticalAlignment2 value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(EnumNameParser.FontStyle2 value)
    {
      return new PropertyValue3(value);
    }

    public static implicit operator PropertyValue3(EnumNameParser.FontWeight value)
    {
      return new PropertyValue3(value);
    }

    /// <summary>
    /// Unlike the string conversion, a null list is wrapped, giving a non-null wrapper whose
    /// GetItems returns null.
    /// </summary>
    public static implicit operator PropertyValue3(List<Weighted> value)
    {
      return new PropertyValue3(value);
    }

    /// <summary>
    /// A null color is wrapped in the same way; converting back to ColorValue9 gives null again.
    /// </summary>
    public static implicit operator PropertyValue3(ColorValue9 value)
    {
      return new PropertyValue3(value);
    }
}
