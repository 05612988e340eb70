/*
 * Takes one operand, as GetSize reports, and evaluates it by casting contents[0]'s raw value to
 * double and applying Math.Floor, so -2.5 gives -3.
 */
using System;

internal sealed class FloorOperator : PathElement
{
    public override int GetSize()
    {
        return 1;
    }

    public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] contents, ScopeContext context)
    {
        NumberFactory result = NumberFactory.dedz(Math.Floor((double)contents[0].GetRawValue()));
        return result;
    }
}
