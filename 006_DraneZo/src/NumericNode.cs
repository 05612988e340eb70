/*
 * A number-kind value node wrapping a ValueNode, which it reports as descriptor metadata alongside
 * NumberKind.Number. Static helpers tell negative zero from positive zero.
 */
using System;
using System.Runtime.CompilerServices;

internal class NumericNode : NumericBase, IDescriptorSource
{
    private readonly ValueNode valueNode;

    public NumericNode(Descriptor descriptor, ValueNode value) : base(descriptor, ValueFlags.Number, ValueKind.Object)
    {
        valueNode = value;
    }

    /// <summary>
    /// -0.0 == 0.0 is true, so the sign of zero is visible only in the raw bits. These are compared
    /// against this cached pattern.
    /// </summary>
    private static readonly long NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0d);

    NumberKind IDescriptorSource.GetDescriptor()
    {
        return NumberKind.Number;
    }

    Handle IDescriptorSource.GetMetadata()
    {
        return GetValueNode();
    }

    public ValueNode GetValueNode()
    {
        return valueNode;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNegativeZero(double value)
    {
        if (value != 0d)
        {
            return false;
        }

        return BitConverter.DoubleToInt64Bits(value) == NegativeZeroBits;
    }

    /// <summary>
    /// Returns true only for positive zero. Every nonzero value returns false, so this is not the
    /// negation of IsNegativeZero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotNegativeZero(double value)
    {
        if (value != 0d)
        {
            return false;
        }

        return BitConverter.DoubleToInt64Bits(value) != NegativeZeroBits;
    }
}
