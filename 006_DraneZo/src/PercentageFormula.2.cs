/*
 * Computes a step's value from its script. A script containing a marker plus an integer becomes
 * that percentage of the field count, but only when the event's cached flag reads true. A script
 * found in the known-scripts list keeps its own text, and anything else falls back to the field
 * count. One specific script finally replaces the result with a value cached on the event source.
 */
using System;

internal sealed class PercentageFormula : NamedStepBase
{
    private string m_calcScript = StringTable2.GetString2(2122254199);

    public PercentageFormula(string script, ChangeEvent changeEvent)
    {
        Script = script;
        Event = changeEvent;
        DefaultValue = StringTable2.GetString2(2122317621);
        Recyclable = false;
        DoRecycling = true;
        IsCalculated = true;
    }

    public override void Resolve()
    {
        Value = DefaultValue;
        bool isPercent = false;
        if (StringMatcher.Contains(Script, StringTable2.GetString2(2122301760), true))
        {
            // Removes every occurrence of the marker, not just the first, and trims the remainder
            // before parsing.
            string strArgument = Script.Replace(StringTable2.GetString2(2122301760), string.Empty).Trim();

            // A result of int.MinValue is taken as "not an integer", so the percentage branch is
            // skipped.
            if (IntegerParser.TryParseIntValue(strArgument) != int.MinValue)
            {
                string strIsPercent = TextHelper.GetCachedValue(Event, StringTable2.GetString2(2122288087));
                int total = ValueAccessor2.CountFields(this);
                if (StringMatcher.IsNotNullOrEmpty(strIsPercent))
                {
                    if (TextHelper.ValueIsTrue(strIsPercent))
                    {
                        // Math.Round on a decimal rounds halves to even. For example, 5 fields at
                        // 50 gives 2.5, which becomes 2, while 7 fields at 50 gives 3.5, which
                        // becomes 4.
                        Value = Convert.ToString(Math.Round(Convert.ToDecimal(total) * (Convert.ToDecimal(Convert.ToInt32(strArgument)) / 100)));
                        isPercent = true;
                    }
                }
            }
        }

        // Script counts only when found in m_calcScript with the delimiter string on both sides;
        // otherwise, unless a percentage was computed, Value becomes the plain field count.
        if (!isPercent && StringMatcher.Contains(m_calcScript, StringTable2.GetString2(2122303845) + Script + StringTable2.GetString2(2122303845), true))
        {
            Value = Script;
        }
        else if (!isPercent)
        {
            Value = Convert.ToString(ValueAccessor2.CountFields(this));
        }

        // Checked last, so this script overrides whatever value the steps above produced.
        if (Script.Equals(StringTable2.GetString2(2122290307)))
        {
            Value = TextHelper.GetCachedValue(Event.Source, StringTable2.GetString2(2122276736));
        }
    }

    public override void ApplyContext(ChangeEvent changeEvent)
    {
    }
}
