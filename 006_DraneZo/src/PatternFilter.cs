using System;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

internal sealed class PatternFilter : ModelBase
{
    private static string patternList = StringDecoder2.GetString(1580660010);

    public PatternFilter(string value, ReportElement element)
    {
        eqwd = value;
        target = element;
        isActive = true;

        isActive = true;
    }

    /// <summary>
    /// Resolves a weight value to one of two results; the last matching check wins, so a numeric
    /// weight of 700 or more always overrides the earlier checks.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = StringDecoder2.GetString(1580671978);

        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            // This value is replaced by an attribute read from the target's context before the
            // comparisons below.
            eqwd = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580726202));
        }

        if (eqwd.Equals(StringDecoder2.GetString(1580671978)))
        {
            eqwe = StringDecoder2.GetString(1580671978);
        }

        if (eqwd.Equals(StringDecoder2.GetString(1580697670)))
        {
            eqwe = StringDecoder2.GetString(1580697670);
        }

        int weight = ValueConverter5.ParseIntegerRounded(eqwd);
        // int.MinValue means the text did not parse as a number.
        if (weight != int.MinValue && weight >= 700)
        {
            eqwe = StringDecoder2.GetString(1580697670);
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Wraps the name in separators on both sides so only a whole entry in the list matches, not
    /// part of one.
    /// </summary>
    public static bool IsMatch(string name)
    {
        string separator = StringDecoder2.GetString(1580709144);
        if (UtilityHelpers.Contains(patternList, separator + name + StringDecoder2.GetString(1580709144), true))
        {
            return true;
        }

        return false;
    }
}
