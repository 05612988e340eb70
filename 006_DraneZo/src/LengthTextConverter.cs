using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
///     Converts lengths with units of measure found in element attributes.
/// </summary>
internal sealed class LengthTextConverter : NodeRemovalVisitor
{
    /// <summary>
    ///     Regular expression for unit of measure search.
    /// </summary>
    private static readonly string DefaultUomRegExpr;

    /// <summary>
    ///     Regular expression that splits a value into fragments.
    /// </summary>
    private static readonly string DefaultFragmentRegExpr;

    /// <summary>
    ///     Conversion rates of units of measure.
    /// </summary>
    private static readonly Dictionary<string, float> UomRateDictionary;

    /// <summary>
    ///     List of attributes that should be processed.
    /// </summary>
    private static string[] _propertyList;

    /// <summary>
    ///     Rounding accuracy.
    /// </summary>
    private int _roundingAccuracy;

    /// <summary>
    ///     If true - units are converted when the result is shorter.
    /// </summary>
    private bool _enableAutoDetection;

    /// <summary>
    ///     If true - numbers are written in fixed format.
    /// </summary>
    private bool _enableFixedFormat;

    /// <summary>
    ///     Flag that signals that the default unit of measure has to be removed.
    /// </summary>
    private bool _enableUomRemove;

    /// <summary>
    ///     Static constructor that provides default parameters.
    /// </summary>
    static LengthTextConverter()
    {
        // The unit pattern's groups are read by position below: group 1 is the number text and
        // group 3 is the unit text.
        DefaultUomRegExpr = StringDecoder2.GetString(1580269887);
        DefaultFragmentRegExpr = StringDecoder2.GetString(1580270070);
        // Only these attributes are rewritten; every other attribute of an element is left
        // untouched.
        _propertyList = new[]
        {
            StringDecoder2.GetString(1580343891), StringDecoder2.GetString(1580376629),
            StringDecoder2.GetString(1580391376), StringDecoder2.GetString(1580378942),
            StringDecoder2.GetString(1580455652), StringDecoder2.GetString(1580455679),
            StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580719866),
            StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580725828)
        };
        // Each rate multiplies a value in its unit to give a value in the unit keyed with rate 1.
        // For example, 2 in the unit rated 16 becomes 32 in the rate-1 unit.
        UomRateDictionary = new Dictionary<string, float>();
        UomRateDictionary.Add(StringDecoder2.GetString(1580723026), 37.795277f);
        UomRateDictionary.Add(StringDecoder2.GetString(1580723045), 3.7795277f);
        UomRateDictionary.Add(StringDecoder2.GetString(1580723035), 96f);
        UomRateDictionary.Add(StringDecoder2.GetString(1580709982), 4f / 3f);
        UomRateDictionary.Add(StringDecoder2.GetString(1580723068), 16f);
        // The rate-1 key is also the unit that conversion falls back to at line 197 and the unit
        // that SetDropEmptyUnits strips at line 202.
        UomRateDictionary.Add(StringDecoder2.GetString(1580723008), 1f);
    }

    /// <summary>
    /// Defaults are three decimal places, fixed number format, dropping of the rate-1 unit, and
    /// unit conversion enabled.
    /// </summary>
    public LengthTextConverter()
    {
        SetPrecision(3);
        SetFixedFormat(true);
        SetDropEmptyUnits(true);
        SetConvertUnits(true);
    }

    /// <summary>
    ///     Gets rounding accuracy.
    /// </summary>
    internal int GetPrecision()
    {
        return _roundingAccuracy;
    }

    /// <summary>
    ///     Sets rounding accuracy.
    /// </summary>
    internal void SetPrecision(int value)
    {
        _roundingAccuracy = value;
    }

    /// <summary>
    ///     Gets if unit conversion is enabled.
    /// </summary>
    internal bool GetConvertUnits()
    {
        return _enableAutoDetection;
    }

    /// <summary>
    ///     Sets if unit conversion is enabled.
    /// </summary>
    internal void SetConvertUnits(bool value)
    {
        _enableAutoDetection = value;
    }

    /// <summary>
    ///     Gets if numbers are written in fixed format.
    /// </summary>
    internal bool GetFixedFormat()
    {
        return _enableFixedFormat;
    }

    /// <summary>
    ///     Sets if numbers are written in fixed format.
    /// </summary>
    internal void SetFixedFormat(bool value)
    {
        _enableFixedFormat = value;
    }

    /// <summary>
    ///     Gets flag that signals that the default unit of measure has to be removed.
    /// </summary>
    internal bool GetDropEmptyUnits()
    {
        return _enableUomRemove;
    }

    /// <summary>
    ///     Sets flag that signals that the default unit of measure has to be removed.
    /// </summary>
    internal void SetDropEmptyUnits(bool value)
    {
        _enableUomRemove = value;
    }

    /// <summary>
    /// Returns Changed as soon as any listed attribute is non-empty, even if rewriting gives back
    /// the same text. Nodes that are not Element6 are never changed.
    /// </summary>
    public override FilterResult Resolve(Node4 node)
    {
        var currentElement = node as Element6;

        if (currentElement == null)
            return FilterResult.Unchanged;
        var result = FilterResult.Unchanged;
        // All listed attributes are processed, so one element can have several values rewritten in
        // a single pass.
        foreach (var propertyName in _propertyList)
        {
            var propertyValue = currentElement.GetAttribute(propertyName);
            if (!string.IsNullOrEmpty(propertyValue))
            {
                // Change attribute value of current element.
                currentElement.SetAttribute(propertyName, GetNewValueOfCurrentProperty(propertyValue));
                result = FilterResult.Changed;
            }
        }

        return result;
    }

    /// <summary>
    ///     Gets new value for attribute value of element.
    /// </summary>
    /// <param name="propertyValue">Value of attribute.</param>
    /// <returns>New attribute value.</returns>
    private string GetNewValueOfCurrentProperty(string propertyValue)
    {
        string uom;

        var resultBuilder = new System.Text.StringBuilder();
        MatchCollection matches;
        // Each fragment is rebuilt on its own and joined with single spaces. Any original
        // whitespace between fragments is therefore normalised.
        foreach (string currentString in Regex.Split(propertyValue, DefaultFragmentRegExpr))
        {
            matches = Regex.Matches(currentString, DefaultUomRegExpr);
            var separatorMatches = Regex.Matches(currentString, StringDecoder2.GetString(1580650739));
            if (matches.Count > 0)
            {
                // The number is parsed with Resources2.Culture rather than the current thread
                // culture, so a decimal separator is read the same way on every machine.
                var num = Math.Round((double)float.Parse(matches[0].Groups[1].Value, Resources2.Culture), GetPrecision());
                uom = matches[0].Groups[3].Value;
                // Try to convert unit of measure.
                if (GetConvertUnits() && uom.Length > 0 && UomRateDictionary.ContainsKey(uom))
                {
                    // The conversion starts from the unrounded parsed value, so rounding happens
                    // once, after multiplying. For example, 1.23456 at rate 16 becomes 19.753 at
                    // precision 3.
                    var result = Math.Round((double)(UomRateDictionary[uom] * float.Parse(matches[0].Groups[1].Value, Resources2.Culture)), GetPrecision());
                    // A converted value is kept only if its text is shorter than the whole matched
                    // fragment; otherwise the original unit stays. Note that this comparison uses
                    // the current culture's ToString, not the fixed format.
                    if (result.ToString().Length < matches[0].Length)
                    {
                        num = result;
                        uom = StringDecoder2.GetString(1580723008);
                    }
                }

                // The fixed format casts the value back to float, so values beyond float precision
                // may print with fewer significant digits than the double has.
                var numberText = GetFixedFormat() ? NumberFormatter.FormatFloat((float)num) : num.ToString();
                if (GetDropEmptyUnits() && uom == StringDecoder2.GetString(1580723008))
                    uom = string.Empty;

                resultBuilder.Append(numberText + uom);
            }
            else if (separatorMatches.Count > 0)
            {
                resultBuilder.Append(StringDecoder2.GetString(1580650739));
            }
            else
            {
                // Empty fragments from Split add nothing here, but the separator space below is
                // still appended for them.
                if (!string.IsNullOrEmpty(currentString))
                    resultBuilder.Append(currentString);
            }

            resultBuilder.Append(' ');
        }

        // Only the trailing space added after the last fragment is trimmed; leading spaces
        // produced by empty fragments remain.
        return resultBuilder.ToString().TrimEnd(' ');
    }
}
