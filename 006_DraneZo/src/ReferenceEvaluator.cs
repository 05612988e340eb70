/*
 * Resolves reference text. Analyze starts from key and uses a property of the target's context for
 * one special input. Otherwise it keeps the input only when the input, wrapped in a delimiter on
 * both sides, appears in knownValues.
 */
using System;

sealed class ReferenceEvaluator : ModelBase
{
    private string knownValues = StringDecoder2.GetString(1580660100);

    internal ReferenceEvaluator(String text, ReportElement lang)
    {
        _analyzeText = text;
        target = lang;
        isActive = true;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement lang)
    {
    }

    public override void Analyze()
    {
        _parsedText = key;
        if (_analyzeText.Equals(StringDecoder2.GetString(1580722336)))
        {
            _parsedText = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580655521));
            return;
        }
        // Wrapping the input in the delimiter stops it from matching part of a longer entry.
        if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + _analyzeText + StringDecoder2.GetString(1580709144), true))
        {
            _parsedText = _analyzeText;
        }
    }
}
