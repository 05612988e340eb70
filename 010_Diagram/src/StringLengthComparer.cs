// orders strings by descending length
internal sealed class StringLengthComparer : System.Collections.IComparer
{
    public StringLengthComparer() { }

    // compare 2 strings by length, longest first
    public int Compare(object x, object y)
    {
        string left = (string)x;
        string right = (string)y;

        // Operands are swapped so the longest comes first. Equal lengths return 0, and null
        // throws.
        return right.Length.CompareTo(left.Length);
    }
}
