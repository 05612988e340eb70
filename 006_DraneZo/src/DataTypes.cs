/*
 * Holds plain data: three sealed classes with public mutable fields, a fixed seven-slot inline
 * buffer struct, and three enums with explicit values.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed class DataBlock
{
    public byte[] Data;
}

internal sealed class RangeSpan
{
    public Host2 Target;
    public int StartIndex;
    public int EndIndex;
}

internal sealed class PendingItem
{
    public object Left;
    public object Right;
    public int Index;
}

/// <summary>
/// InlineArray(7) makes the runtime repeat _element0 seven times in place, so the struct stores
/// seven T values inline and must keep exactly this one field.
/// </summary>
[StructLayout(LayoutKind.Auto)]
[InlineArray(7)]
internal struct InlineBuffer4<T>
{
    private T _element0;
}

internal enum AssignmentOperator
{
    Assign = 0,
    PlusAssign = 1,
    MinusAssign = 2,
    TimesAssign = 3,
    DivideAssign = 4,
    ModuloAssign = 5,
    BitwiseAndAssign = 6,
    BitwiseOrAssign = 7,
    BitwiseXorAssign = 8,
    LeftShiftAssign = 9,
    RightShiftAssign = 10,
    UnsignedRightShiftAssign = 11,
    ExponentiationAssign = 12,
    NullishAssign = 13,
    AndAssign = 14,
    OrAssign = 15,
}

internal enum ScaleMode
{
    None = 0,
    Uniform = 1,
    Stretch = 2,
}

internal enum ProcessingStep
{
    Step1 = 0,
    Step2 = 1,
    Step3 = 2,
    Step4 = 3,
    Step5 = 4,
    Step6 = 5,
    Step7 = 6,
    Step8 = 7,
    Step9 = 8,
}
