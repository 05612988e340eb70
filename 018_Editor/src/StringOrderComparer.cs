/*
 * A string comparer whose Compare passes both arguments unchanged to CompareCore.
 */
using System.Collections.Generic;

internal sealed partial class StringOrderComparer : Comparer<string>
{
    public StringOrderComparer()
    {
    }

    public override int Compare(string x, string y)
    {
        return CompareCore(x, y);
    }
}
