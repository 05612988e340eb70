/*
 * Holds style data for one run: two NameFilter4 values, a ConstraintSet format, a code, four
 * CssValue slots, three flags, a depth, a weight and a list of ElementLayout2 parts. Both public
 * constructors chain to the private one, so parts is never null and primary and secondary start as
 * CssValue.Initial. Code and the sealed flag are set only at construction, while the other fields
 * have internal setters. AddPart keeps the part list free of duplicates, and GetParts returns a
 * copy.
 */
using System.Collections.Generic;
using System.Linq;

internal class StyledRun
{
    private List<ElementLayout2> parts;
    private int depth;
    private ushort code;
    private ConstraintSet format;
    private CssValue primary;
    private CssValue secondary;
    private bool isLocked;
    private bool isHidden;
    private CssValue tertiary;
    private CssValue quaternary;
    private bool isSealed;
    private NameFilter4 left;
    private NameFilter4 right;
    private float weight;

    private StyledRun()
    {
        parts = new List<ElementLayout2>();
        SetPrimary(CssValue.Initial);
        SetSecondary(CssValue.Initial);
    }

    public StyledRun(NameFilter4 left, NameFilter4 right, ConstraintSet format, ushort code, bool isSealed) : this()
    {
        SetLeft(left);
        SetRight(right);
        SetIsSealed(isSealed);
        SetCode(code);
        SetFormat(format);
    }

    public StyledRun(CssValue value, ushort code, bool isSealed, params ElementLayout2[] parts)
        : this(null, null, new ConstraintSet(value), code, isSealed)
    {
        // A null or empty params array keeps the empty list from the private constructor.
        // Otherwise the list becomes a new list built from the array.
        if (parts != null && parts.Length != 0)
        {
            this.parts = parts.ToList();
        }
    }

    internal int GetDepth()
    {
        return depth;
    }

    internal void SetDepth(int value)
    {
        // Stores 0 as −1, so SetDepth(0) makes GetDepth return −1. Any other value, negative ones
        // included, is kept as given. Before any SetDepth call, depth stays 0.
        depth = value == 0 ? -1 : value;
    }

    internal ushort GetCode()
    {
        return code;
    }

    private void SetCode(ushort value)
    {
        code = value;
    }

    internal ConstraintSet GetFormat()
    {
        return format;
    }

    internal void SetFormat(ConstraintSet value)
    {
        format = value;
    }

    internal CssValue GetPrimary()
    {
        return primary;
    }

    internal void SetPrimary(CssValue value)
    {
        primary = value;
    }

    internal CssValue GetSecondary()
    {
        return secondary;
    }

    internal void SetSecondary(CssValue value)
    {
        secondary = value;
    }

    internal bool GetIsLocked()
    {
        return isLocked;
    }

    internal void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    internal bool GetIsHidden()
    {
        return isHidden;
    }

    internal void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    internal CssValue GetTertiary()
    {
        return tertiary;
    }

    internal void SetTertiary(CssValue value)
    {
        tertiary = value;
    }

    internal CssValue GetQuaternary()
    {
        return quaternary;
    }

    internal void SetQuaternary(CssValue value)
    {
        quaternary = value;
    }

    internal bool GetIsSealed()
    {
        return isSealed;
    }

    private void SetIsSealed(bool value)
    {
        isSealed = value;
    }

    internal NameFilter4 GetLeft()
    {
        return left;
    }

    internal void SetLeft(NameFilter4 value)
    {
        left = value;
    }

    internal NameFilter4 GetRight()
    {
        return right;
    }

    internal void SetRight(NameFilter4 value)
    {
        right = value;
    }

    internal float GetWeight()
    {
        return weight;
    }

    internal void SetWeight(float value)
    {
        weight = value;
    }

    public void AddPart(ElementLayout2 part)
    {
        // Uses a linear scan with ElementLayout2.Equals, so adding costs time in proportion to the
        // list length, and an equal part is silently ignored.
        if (!parts.Exists(existing => existing.Equals(part)))
        {
            parts.Add(part);
        }
    }

    public ElementLayout2[] GetParts()
    {
        // Returns a new array, so changing it does not change the run's parts.
        return parts.ToArray();
    }

    public bool IsDefaultFormat()
    {
        // Returns true only when the format input is numeric or a percentage and also equals the
        // CssValue made from 0. Any other kind of input returns false without the equality check.
        return GetFormat().GetInput().IsNumericOrPercent() && GetFormat().GetInput() == (CssValue)0;
    }
}
