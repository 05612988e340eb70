/*
 * Enumerate only calls the base number-list implementation and adds nothing else.
 */
using System.Collections.Generic;

internal sealed class PassThroughSource : AnimatedNumberList
{
    internal override IEnumerable<AnimatedInteger> Enumerate(string text)
    {
        return base.Enumerate(text);
    }
}
