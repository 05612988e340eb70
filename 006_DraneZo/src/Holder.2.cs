/*
 * Holds one lu reference; merging and cloning copy it, along with the value read by afjm and
 * applied through afjn.
 */
using System;

internal sealed class Holder : ce
{
    private lu linkedValue;

    public lu GetLinkedValue()
    {
        return linkedValue;
    }

    public void SetLinkedValue(lu value)
    {
        linkedValue = value;
    }

    public override lu MergeFrom(lu source)
    {
        afjn(source.afjm());
        // afjn has already run by this point, so a source whose afjl() is not 2 still changes this
        // object before the exception is thrown.
        if (source.afjl() != 2)
        {
            throw new ArgumentOutOfRangeException();
        }

        SetLinkedValue(((Holder)source).GetLinkedValue());
        return this;
    }

    public override lu Clone()
    {
        Holder result = new Holder();
        result.SetLinkedValue(GetLinkedValue());
        result.afjn(afjm());
        return result;
    }
}
