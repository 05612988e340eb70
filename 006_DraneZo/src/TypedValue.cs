/*
 * Wraps a 32-bit number with a kind tag and flags. Kind 0 means built from a long, 1 a plain int,
 * and 2 an int with caller-supplied flags; flags default to 1. GetValue is virtual, so a subclass
 * changes what AsInt, ToInt and GetByteAt see.
 */
using System.Runtime.CompilerServices;

internal class TypedValue
{
    private readonly byte kind;

    private readonly short flags;

    private int number;

    public TypedValue(int initial, short initialFlags)
    {
        kind = 2;
        number = initial;
        flags = initialFlags;
    }

    public TypedValue(int initial)
    {
        kind = 1;
        number = initial;
        flags = 1;
    }

    public TypedValue(long initial)
    {
        kind = 0;
        // The cast narrows the long, so 0x100000005 is stored as 5.
        number = (int)initial;
        flags = 1;
    }

    protected TypedValue(byte kindValue, short flagsValue, int numberValue)
    {
        kind = kindValue;
        flags = flagsValue;
        number = numberValue;
    }

    internal byte GetKind()
    {
        return kind;
    }

    internal short GetFlags()
    {
        return flags;
    }

    /// <summary>
    /// Последние 32 бита числа.
    /// </summary>
    internal virtual int GetValue()
    {
        return number;
    }

    internal virtual void __n3efd207efa63bbee02d48757(int uvalue)
    {
        number = uvalue;
    }

    public int AsInt()
    {
        return GetValue();
    }

    public int ToInt()
    {
        return GetValue();
    }

    public bool IsSimple()
    {
        return kind == 1;
    }

    public bool IsComposite()
    {
        return kind == 2;
    }

    /// <summary>
    /// Число занимает 64 бита.
    /// </summary>
    public bool IsLong()
    {
        return kind == 0;
    }

    public int GetByteAt(int field)
    {
        // field selects a byte counting from the low end. For 0x12345678, field 0 gives 0x78 and
        // field 1 gives 0x56. The mask keeps the result in 0..255 even for negative numbers.
        return GetValue() >> field * 8 & 255;
    }
}
