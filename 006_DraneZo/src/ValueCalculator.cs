/*
 * Analyze turns value text into parsed text and defaults to key. Text that still splits into more
 * than one space-separated word after a regex replacement keeps the default. A single word
 * containing the marker is kept as is on one specific element name. On other elements it is taken
 * as a percentage. A plain number goes through UnitParser.ParseLength.
 */
using System;
using System.Text.RegularExpressions;

sealed class ValueCalculator : ModelBase
{
    public ValueCalculator(String text, ReportElement lang)
    {
        _analyzeText = text;
        target = lang;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void Analyze()
    {
        _parsedText = key;
        // Splitting after Trim gives two parts for "a b", so that keeps the default. Empty text
        // gives one part and goes on.
        if (Regex.Replace(_analyzeText, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615)).Trim().Split(' ').Length <= 1)
        {
            if (target.ElementName().Equals(StringDecoder2.GetString(1580671076)) && UtilityHelpers.Contains(_analyzeText, StringDecoder2.GetString(1580711229), true))
            {
                _parsedText = _analyzeText;
            }
            else if (UtilityHelpers.Contains(_analyzeText, StringDecoder2.GetString(1580711229), true))
            {
                // A percentage is resolved against the element's numeric property: for example
                // "50" of a value of 300 gives Math.Round(150) = "150". Convert.ToDecimal throws on
                // text that is not a number.
                decimal value = Convert.ToDecimal(_analyzeText.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
                String valueFromDict = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580724628));
                // When the property is empty or not numeric, the default key stays as the result.
                if (UtilityHelpers.HasLength(valueFromDict) && MarkupLoader.IsNumeric(valueFromDict))
                {
                    // Math.Round on a decimal rounds halves to even, so 2.5 becomes "2" and 3.5
                    // becomes "4".
                    _parsedText = Convert.ToString(Math.Round(Convert.ToDecimal(valueFromDict) * (Convert.ToDecimal(value) / 100)));
                }
            }
            else if (MarkupLoader.IsNumeric(_analyzeText))
            {
                _parsedText = UnitParser.ParseLength(StringDecoder2.GetString(1580724628), _analyzeText).ToString();
            }

        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement lang)
    {
    }
}
