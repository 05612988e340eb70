/*
 * Holds two booleans that are set once through the constructor and read back through GetFirst,
 * GetSecond or deconstruction, as in var (a, b) = pair.
 */
using System;

internal struct BoolPair
{
    private bool absolute;

    private bool explicit1;

    public BoolPair(bool absolute, bool explicit1)
    {
        // Assigning a default value first gives every field a definite value, which C# requires
        // before the constructor may call the instance setters below.
        this = new BoolPair();
        SetFirst(absolute);
        SetSecond(explicit1);
    }

    internal bool GetFirst()
    {
        Object l_Temp = absolute;
        return (bool) l_Temp;
    }

    private void SetFirst(bool absolute)
    {
        this.absolute = absolute;
    }

    internal bool GetSecond()
    {
        Object l_Temp = explicit1;
        return (bool) l_Temp;
    }

    private void SetSecond(bool explicit1)
    {
        this.explicit1 = explicit1;
    }

    public void Deconstruct(out bool absolute, out bool explicit1)
    {
        absolute = GetFirst();
        explicit1 = GetSecond();
    }
}
