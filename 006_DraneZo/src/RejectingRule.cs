/*
 * Terminal command whose Apply writes one string to the context's pool when the nesting level
 * exceeds 1, and a different string otherwise.
 */
using System.Linq;

internal sealed class RejectingRule : CommandBase5
{
    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags GetFlags()
    {
        return NodeFlags.Terminal;
    }
    public override bool Apply(Element6 element, EmitContext context)
    {
        if ((int)context.GetLevel() > 1)
        {
            context.GetPool().Write(context, StringTable5.Lookup(-844702096));
        }
        else
        {
            context.GetPool().Write(context, StringTable5.Lookup(-845068332));
        }
        // It always returns false, whichever string was written.
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return true;
    }
}
