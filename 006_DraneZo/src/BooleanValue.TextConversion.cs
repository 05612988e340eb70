/*
 * Converts a boolean to and from text as "1" or "0". Parsing goes through int.Parse, so any
 * integer other than 1, such as "5", gives false, and text that is not an integer throws.
 */
using System.Globalization;

internal sealed partial class BooleanValue : ValueBase
{
    public BooleanValue(bool b)
    {
        biye(b);
    }

    public override bool ParseAndSet(string text)
    {
        bool flag = int.Parse(text) == 1;
        // Returns true only when the parsed flag differs from what biyd returns. For example, "0"
        // parsed against false returns false and does not call biye.
        if ((bool)biyd() != flag)
        {
            biye(flag);
            return true;
        }

        return false;
    }

    public override string ToText()
    {
        return (((bool)biyd()) ? 1 : 0).ToString(CultureInfo.InvariantCulture);
    }

    protected override ValueBase CloneValue()
    {
        BooleanValue copy = new BooleanValue();
        copy.biye(biyd());
        return copy;
    }
}
