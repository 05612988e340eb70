/*
 * Describes a non-compound keyword type. Its registry maps two looked-up keywords to the Normal
 * and Alternate values, and it defaults to Normal.
 */
using System;
using System.Linq;

internal sealed class SingleValueType : ColorKeywordBase
{
    private static Registry2<CssValue> _registry;
    /// <summary>
    /// Builds the shared registry once, before first use, so every instance returns the same
    /// object.
    /// </summary>
    static SingleValueType()
    {
        _registry = new Registry2<CssValue>();
        _registry.Add(StringTable5.Lookup(-844986719), Registry6.Defaults.Normal);
        _registry.Add(StringTable5.Lookup(-844986690), Registry6.Defaults.Alternate);
    }

    public override string TypeName()
    {
        return StringTable5.Lookup(-844955034);
    }

    public override ValueKind3 TypeCode()
    {
        return ValueKind3.SingleValue;
    }

    public override bool IsCompound()
    {
        return false;
    }

    public override CssValue CreateDefault()
    {
        return Registry6.Defaults.Normal;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return _registry;
    }
}
