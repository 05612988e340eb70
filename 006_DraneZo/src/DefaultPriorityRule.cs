/*
 * A rule with a fixed title and priority 1, whose resolved value is 1 while the context is
 * enabled.
 */
using System.Runtime.CompilerServices;

internal sealed class DefaultPriorityRule : RuleBase3
{
    [SpecialName]
    public override string GetTitle()
    {
        return StringTable5.Lookup(-845072509);
    }

    [SpecialName]
    public override int GetPriority()
    {
        return 1;
    }

    public override int ResolveValue(RtfContext context)
    {
        // When the context is disabled, the rule falls back to the inherited DefaultValue.
        if (!context.IsEnabled())
        {
            return DefaultValue;
        }

        return 1;
    }
}
