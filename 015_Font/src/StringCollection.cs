/*
 * A list of strings whose AddItem appends to the end, with duplicates and null accepted.
 */
using System.Collections.Generic;

internal sealed class StringCollection : List<string>
{
    public void AddItem(string item)
    {
        Add(item);
    }
}
