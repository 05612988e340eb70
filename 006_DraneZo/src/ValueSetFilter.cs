/*
 * Allows a token only when the set from fngt().fflt() is non-empty and contains the WcagLevel
 * named by token.cwok().
 */
using System;
using System.Linq;

internal sealed class ValueSetFilter : ValueFilterBase
{
    public override bool IsValueAllowed(ValueToken token)
    {
        if (!fngt().fflt().Any())
        {
            return false;
        }

        // Enum.Parse is case-sensitive and throws ArgumentException for a name that matches no
        // WcagLevel member.
        WcagLevel level = (WcagLevel)Enum.Parse(typeof(WcagLevel), token.cwok());
        return fngt().fflt().Contains(level);
    }

}
