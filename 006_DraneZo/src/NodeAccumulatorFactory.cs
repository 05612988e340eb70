/*
 * Supplies the base accumulator factory with fresh jeb nodes and with juo instances that pair a
 * node with its transform function.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class NodeAccumulatorFactory : AccumulatorFactoryBase<juo, jeb, fyu>
{
    protected override jeb CreateNode()
    {
        return new jeb();
    }

    protected override juo CreateNode(jeb node, Func<jeb, jeb> transform)
    {
        return new juo(node, transform);
    }
}
