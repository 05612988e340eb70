/*
 * Holds a base value, an input, lower and upper bounds, and extra, ideal and fallback slots, all
 * as CssValue. The constructor derives any zero bound from the input's category tests. When both
 * bounds are numeric or percent and lower exceeds upper, it raises upper to match. Resolve and
 * ResolveFor each pick one of input, lower or upper. ResolveFor can also raise the stored upper
 * bound, so later reads see the adjusted value.
 */
using System;

internal sealed class ConstraintSet : ICopyable2<ConstraintSet>, ICloneable
{
    private CssValue baseValue;
    private CssValue input;
    private CssValue lower;
    private CssValue upper;
    private CssValue extra;
    private CssValue ideal;
    private CssValue fallback;

    public ConstraintSet(
        CssValue cs,
        CssValue minCs,
        CssValue maxCs,
        CssValue cs_ICC)
    {
        // A zero input is replaced by Inherit before anything else, and the base value is copied
        // from that result.
        this.SetInput((cs.IsZero() ? CssValue.Inherit : cs));
        this.SetBaseValue(this.GetInput());
        // A zero lower bound becomes Inherit when the input passes IsOther or IsSevenInteger. An
        // Inherit input yields itself only if it is also a reference, and Inherit otherwise. Any
        // other input is copied as the bound.
        if (minCs.IsZero())
        {
            if (this.GetInput().IsOther() || this.GetInput().IsSevenInteger())
            {
                minCs = CssValue.Inherit;
            }
            else if (this.GetInput().IsInherit())
            {
                if (!this.GetInput().IsReference())
                    minCs = CssValue.Inherit;
                else
                    minCs = this.GetInput();
            }
            else
            {
                minCs = this.GetInput();
            }
        }

        if (maxCs.IsZero())
        {
            // For an IsSevenInteger input with no upper bound, upper becomes the integer 6 and the
            // extra slot takes cs_ICC. This is the only place the constructor sets extra.
            if (this.GetInput().IsSevenInteger())
            {
                this.SetExtra(cs_ICC);
                maxCs = CssValue.FromInteger(6);
            }
            else
            {
                if (this.GetInput().IsInherit())
                {
                    if (!this.GetInput().IsReference())
                        maxCs = CssValue.Inherit;
                    else
                        maxCs = this.GetInput();
                }
                else
                {
                    maxCs = this.GetInput();
                }
            }
        }

        // Example: lower 8 and upper 5, both numeric, leave the set with 8 for both bounds.
        if (maxCs.IsNumericOrPercent() && minCs.IsNumericOrPercent() && (minCs > maxCs))
        {
            maxCs = minCs;
        }

        this.SetLower(minCs);
        this.SetUpper(maxCs);
    }

    internal CssValue GetBaseValue()
    {
        return this.baseValue;
    }

    internal void SetBaseValue(CssValue value)
    {
        this.baseValue = value;
    }

    internal CssValue GetInput()
    {
        return this.input;
    }

    internal void SetInput(CssValue value)
    {
        this.input = value;
    }

    internal CssValue GetLower()
    {
        return this.lower;
    }

    internal void SetLower(CssValue value)
    {
        this.lower = value;
    }

    internal CssValue GetUpper()
    {
        return this.upper;
    }

    internal void SetUpper(CssValue value)
    {
        this.upper = value;
    }

    internal CssValue GetExtra()
    {
        return this.extra;
    }

    internal void SetExtra(CssValue value)
    {
        this.extra = value;
    }

    internal CssValue GetIdeal()
    {
        return this.ideal;
    }

    internal void SetIdeal(CssValue value)
    {
        this.ideal = value;
    }

    internal CssValue GetFallback()
    {
        return this.fallback;
    }

    internal void SetFallback(CssValue value)
    {
        this.fallback = value;
    }

    /// <summary>
    /// True when either the upper bound or the input passes IsOther.
    /// </summary>
    internal bool HasFixed()
    {
        if (!this.GetUpper().IsOther())
            return this.GetInput().IsOther();

        return true;
    }

    public CssValue Resolve()
    {
        var result = CssValue.Initial;
        if (this.GetInput().IsOther())
            result = this.GetInput();
        else if (this.GetUpper().IsOther())
            result = this.GetUpper();
        // Input wins over upper. With neither passing IsOther the result is Initial, and the
        // chosen value is round-tripped through CssValue's explicit float conversions.
        return (CssValue)(float)result;
    }

    public CssValue ResolveFor(bool maxValueRsult)
    {
        if (maxValueRsult)
        {
            // With the flag set, only numeric or percent values qualify, tested in the order
            // input, lower, upper.
            if (this.GetInput().IsNumericOrPercent())
            {
                return this.GetInput();
            }

            if (this.GetUpper().IsNumericOrPercent())
            {
                if (this.GetLower().IsNumericOrPercent())
                {
                    // This raise happens only when lower is numeric, and lower is then returned
                    // below, so it changes stored state rather than this result.
                    if (this.GetLower() > this.GetUpper())
                    {
                        this.SetUpper(this.GetLower());
                    }
                }
            }
            if (this.GetLower().IsNumericOrPercent())
            {
                return this.GetLower();
            }
            else if (this.GetUpper().IsNumericOrPercent())
            {
                return this.GetUpper();
            }
        }
        else
        {
            // With the flag clear, lengths and references also qualify, in the same input, lower,
            // upper order. If nothing qualifies, Inherit is returned.
            if (this.GetInput().IsNumericOrPercent() || this.GetInput().IsLength() || this.GetInput().IsReference())
            {
                return this.GetInput();
            }
            if (this.GetUpper().IsNumericOrPercent())
            {
                if (this.GetLower().IsNumericOrPercent() && (this.GetLower() > this.GetUpper()))
                {
                    this.SetUpper(this.GetLower());
                }
            }
            if (this.GetLower().IsNumericOrPercent() || this.GetLower().IsLength() || this.GetLower().IsReference())
            {
                return this.GetLower();
            }
            else if (this.GetUpper().IsNumericOrPercent() || this.GetUpper().IsLength() || this.GetUpper().IsReference())
            {
                return this.GetUpper();
            }
        }
        return CssValue.Inherit;
    }

    public ConstraintSet Clone()
    {
        // The constructor re-derives the base value from the input and sets extra in only one
        // branch, so extra, ideal and fallback are copied afterwards by hand.
        var copy = new ConstraintSet(this.GetInput(), this.GetLower(), this.GetUpper(), this.GetExtra());
        copy.SetExtra(this.GetExtra());
        copy.SetIdeal(this.GetIdeal());
        copy.SetFallback(this.GetFallback());
        return copy;
    }

    object ICloneable.Clone()
    {
        var copy = this.Clone();
        return copy;
    }
}
