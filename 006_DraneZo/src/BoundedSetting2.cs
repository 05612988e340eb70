/*
 * Base for integer-valued settings that rejects at construction any value outside the inclusive
 * range from __n24533270cf499cc1d8f2efac() to GetMaximum(), or any value that is not a whole
 * multiple of __nf805065065e274aace4acda3(). Subclasses tighten these limits by overriding the
 * virtual members; the defaults allow 1 through int.MaxValue in steps of 1.
 */
using System;
using System.Text;

internal abstract class BoundedSetting2 : FontObject
{
    public BoundedSetting2(string name, int value) : base(name
        , new IndexedItem8(value))
    {
        // Runs after the base constructor has already received the value, and calls virtual
        // members, so overrides must not depend on anything assigned in a derived constructor
        // body.
        ValidateValue(value);
    }

    public virtual int __n24533270cf499cc1d8f2efac()
    {
        return 1;
    }

    public virtual int GetMaximum()
    {
        return int.MaxValue;
    }

    public virtual int __nf805065065e274aace4acda3()
    {
        return 1;
    }

    private void ValidateValue(int value)
    {
        if (value < __n24533270cf499cc1d8f2efac()
            || value > GetMaximum())
        {
            throw new System.ArgumentException(string.Format(
                StringDecoder2.GetString(1581245402), __n24533270cf499cc1d8f2efac(),
                GetMaximum(), value));
        }

        // The multiple check uses float division: value 10 with a divisor of 4 gives 2.5, whose
        // ceiling and floor differ, so it throws, while 12 gives 3.0 and passes.
        if (__nf805065065e274aace4acda3() != 1)
        {
            float ratio =
                (float)value / (float)__nf805065065e274aace4acda3();
            if (!System.Math.Ceiling(ratio)
                    .Equals(System.Math.Floor(ratio)))
            {
                throw new System.ArgumentException(string.Format(
                    StringDecoder2.GetString(1581245312),
                    __nf805065065e274aace4acda3(), value));
            }
        }
    }
}
