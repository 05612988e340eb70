/*
 * An amount of type double paired with a unit of type NodeValue2, and Unit starts as null.
 */
#pragma warning disable 1591

internal sealed class ValueHolder
{
    public double Amount;

    public NodeValue2 Unit;
}
