/*
 * Base class for integer settings that are checked once, in the constructor, against a virtual
 * minimum, maximum and step. These default to 1, int.MaxValue and 1.
 */
using System;

internal abstract class StepRangeValue : ItemLoaderB
{
    public StepRangeValue(string name, int value)
        : base(name, new IntCondition(value))
    {
        Validate(value);
    }

    public virtual int GetMinimum()
    {
        return 1;
    }

    public virtual int GetMaximum()
    {
        return int.MaxValue;
    }

    public virtual int GetStep()
    {
        return 1;
    }

    private void Validate(int value)
    {
        if (value < GetMinimum() || value > GetMaximum())
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844216996), GetMinimum(), GetMaximum(), value));
        }

        // A step of 1 accepts every value within the range, so the division is skipped.
        if (GetStep() == 1)
        {
            return;
        }

        // The value must be a whole multiple of the step: with step 4, 12 gives 3.0 and passes,
        // while 10 gives 2.5 and throws.
        float ratio = (float)value / (float)GetStep();
        if (!Math.Ceiling(ratio).Equals(Math.Floor(ratio)))
        {
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844217066), GetStep(), value));
        }
    }
}
