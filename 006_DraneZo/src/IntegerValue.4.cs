/*
 * Stores an integer read from text and writes it back in invariant form.
 */
using System.Globalization;

internal sealed class IntegerValue : ValueBase
{
    public override bool SetFromString(string a)
    {
        // Parses with the current culture and throws on non-numeric text; returns true only when
        // the value was unset or differs.
        int num = int.Parse(a);
        if (avlz() == null || (int)avlz() != num)
        {
            avma(num);
            return true;
        }

        return false;
    }

    public override string ToText()
    {
        return ((int)avlz()).ToString(CultureInfo.InvariantCulture);
    }

    protected override ValueBase __n9e1eeb375deeccb6c4e7ce69()
    {
        IntegerValue copy = new IntegerValue();
        copy.avma(avlz());
        return copy;
    }
}
