/// <summary>
/// Describes a property whose Resolve leaves ordinary values to the base class but recomputes them
/// through the parse context when the current value is missing or equals one of two registry
/// defaults.
/// </summary>
internal sealed class DisplayModeSpec : RunBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return StringTable5.Lookup(-844953949);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return (ValueKind3)343;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRequired()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.enuq;
    }

    public override CssValue Resolve(Element6 element, ParseContext context, DataType2 bounds, CssStyleDeclaration containingBlock, CssValue current, int sequence)
    {
        // If current is null or is either of the two registry values, the base path is skipped,
        // and the result comes from the context using the element, the bounds and what the context
        // returns for kind 76.
        if (current != null && Registry6.Defaults.eobd != current && Registry6.Defaults.enal != current)
        {
            return base.Resolve(element, context, bounds, containingBlock, current, sequence);
        }

        return context.eafy(element, bounds, context.eaft((ValueKind3)76));
    }
}
