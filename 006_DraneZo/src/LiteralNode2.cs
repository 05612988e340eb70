using System;
using System.Globalization;

/// <summary>
/// Literal text node.
/// </summary>
[Serializable]
internal sealed class LiteralNode2 : NumericValueBase
{
    private string _text;

    /// <summary>
    /// Initializes a new instance of the LiteralNode2 class.
    /// </summary>
    public LiteralNode2(ScriptValue source) : base(source)
    {
        // Defaults to the empty string so the text members start from a non-null value.
        _text = string.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the LiteralNode2 class.
    /// </summary>
    /// <param name="text">Node text</param>
    public LiteralNode2(string text, ScriptValue source) : base(source)
    {
        _text = text;
    }

    /// <summary>
    /// Gets text.
    /// </summary>
    public override object GetValue()
    {
        return _text;
    }

    /// <summary>
    /// Gets the boolean value of the node text.
    /// </summary>
    /// <returns>Boolean.</returns>
    public static bool IsNotEmptyText(string value)
    {
        // Null counts as no text; any string of length one or more counts as text.
        if (value == null)
        {
            return false;
        }

        if (value == StringTable5.Lookup(-844711448))
        {
            return true;
        }

        if (value.Length > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets the boolean value of the node text.
    /// </summary>
    /// <returns>Boolean.</returns>
    public override bool HasText()
    {
        return IsNotEmptyText(_text);
    }

    /// <summary>
    /// Converts the text to number.
    /// </summary>
    /// <param name="value">Input</param>
    /// <returns>Number.</returns>
    public static double ParseNumber(string value)
    {
        // Null and whitespace-only input give 0 rather than NaN.
        if (value == null)
        {
            return 0;
        }

        if (value.Trim().Length == 0)
        {
            return 0;
        }

        // Only digits and one decimal point are accepted, read with the invariant culture. "1.5"
        // gives 1.5, but "-1", "1,000", "1e3" and " 2" all give NaN, because sign, thousands
        // separator, exponent and surrounding white space are not allowed.
        if (double.TryParse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double result))
        {
            return result;
        }
        else
        {
            return double.NaN;
        }
    }

    /// <summary>
    /// Gets the number value of the node text.
    /// </summary>
    /// <returns>Number.</returns>
    public override double GetNumber()
    {
        return ParseNumber(_text);
    }

    /// <summary>
    /// Gets the string value of the node.
    /// </summary>
    /// <returns>String.</returns>
    public override string GetDisplayText()
    {
        if (_text != null)
        {
            // The same delimiter is placed on both sides of the text.
            return StringTable5.Lookup(-844757569) + ToString() + StringTable5.Lookup(-844757569);
        }

        return StringTable5.Lookup(-844753787);
    }

    /// <summary>
    /// String representation of the node.
    /// </summary>
    /// <returns>String.</returns>
    public override string ToString()
    {
        return _text ?? string.Empty;
    }

    /// <summary>
    /// Gets type of node.
    /// </summary>
    public override string GetKind()
    {
        return StringTable5.Lookup(-844121881);
    }

    /// <summary>
    /// Gets type of operation.
    /// </summary>
    public override string GetCategory()
    {
        return StringTable5.Lookup(-845022683);
    }

    /// <summary>
    /// Hash code of the node text.
    /// </summary>
    public override int GetHashCode()
    {
        // Nodes with equal text have equal hash codes.
        return _text?.GetHashCode() ?? 0;
    }
}
