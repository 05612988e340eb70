/*
 * A list of strings whose AddItem only appends to the end.
 */
using System.Collections.Generic;

internal sealed class StringList : List<string>
{
    public void AddItem(string item)
    {
        this.Add(item);
    }
}
