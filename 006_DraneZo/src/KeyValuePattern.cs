/*
 * Conditional template text that shows one text when a looked-up value equals a fixed string and
 * another text otherwise. The nested factory creates it from a helper name and argument text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed partial class KeyValuePattern : ConditionalText
{
    internal sealed class KeyValuePatternFactory : TemplateEngine.IHelperFactory
    {
        public TemplateEngine.INode Create(string name, string text)
        {
            return new KeyValuePattern(name, text);
        }

        public string Name()
        {
            return StringDecoder2.GetString(1579537137);
        }
    }

    private string expectedValue;

    protected override void ParseArguments(string text)
    {
        // The arguments split on the template separator: first the expected value, then the true
        // text, then an optional false text. One part alone throws, and parts after the third are
        // ignored.
        string[] array = Regex.Split(text, TemplateEngine.SeparatorPattern);
        expectedValue = array[0];
        if (array.Length == 1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579537028));
        }
        if (array.Length >= 3)
        {
            TrueText = TemplateEngine.ReplaceMarkers(array[1]);
            FalseText = TemplateEngine.ReplaceMarkers(array[2]);
        }
        else
        {
            TrueText = TemplateEngine.ReplaceMarkers(array[1]);
        }
    }

    protected override bool EvaluateCondition(Dictionary<string, object> values)
    {
        // The dictionary indexer throws if ConditionKey is missing, and a null value counts as
        // false. The comparison uses the stored object's Equals, so a boxed 5 doesn't match "5".
        object obj = values[ConditionKey];
        if (obj != null)
        {
            return obj.Equals(expectedValue);
        }
        return false;
    }

    public string Describe()
    {
        return StringDecoder2.GetString(1580711842) + ConditionKey + StringDecoder2.GetString(1579537074) + expectedValue + StringDecoder2.GetString(1580711058);
    }
}
