/*
 * True when any character of the emitter's TextContent fails both CharClass.hakw and hakv; empty
 * text yields false.
 */
using System.Linq;

internal sealed class TextContentFilter : BoolExpression<ScopeContext2>
{
    public override bool Evaluate222(ScopeContext2  context)
    {
        string text   = context.GetEmitter().TextContent;
        return text.Any(ch => !CharClass.hakw(ch) && !CharClass.hakv(ch));
    }
}
