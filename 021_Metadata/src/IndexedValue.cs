using System;

internal sealed class IndexedValue : ValueBase
{
    private Array elements;

    private int[] positions;

    public Array Elements()
    {
        return elements;
    }

    public void Elements(Array value)
    {
        elements = value;
    }

    public int[] Positions()
    {
        return positions;
    }

    public void Positions(int[] value)
    {
        positions = value;
    }

    public override object GetElement()
    {
        // Needs one index per dimension of the array, each within its bounds; Array.GetValue
        // throws otherwise.
        return Elements().GetValue(Positions());
    }

    public override void SetElement(object value)
    {
        Elements().SetValue(value, Positions());
    }

    public override Snapshot Clone()
    {
        IndexedValue copy = new IndexedValue();
        // The copy shares the same array and positions instances, so both refer to and write the
        // same element.
        copy.Elements(Elements());
        copy.Positions(Positions());
        copy.dek(dek());
        copy.hpy(lmz());
        return copy;
    }

    public override Snapshot CopyFrom(Snapshot snapshot)
    {
        // Assigned before the check, so it stays changed even when the exception is thrown.
        hpy(snapshot.lmz());
        if (snapshot.hpy() != 1)
        {
            throw new ArgumentOutOfRangeException();
        }
        IndexedValue source = (IndexedValue)snapshot;
        Elements(source.Elements());
        Positions(source.Positions());
        dek(source.dek());
        return this;
    }

    public override bool EqualsValue(ValueBase other)
    {
        IndexedValue value = (IndexedValue)other;
        Array array = Elements();
        Array array2 = value.Elements();
        // Compared by reference, so a distinct array with equal contents is unequal.
        if (array != array2)
        {
            return false;
        }
        int[] array3 = Positions();
        int[] array4 = value.Positions();
        if (!ArrayHelper.fyb(array3, array4))
        {
            return false;
        }
        return true;
    }
}
