/*
 * A Hashtable whose Lookup returns null when the key is missing or its value is not a string.
 */
using System.Collections;

internal sealed class StringTable10 : Hashtable
{
    public string Lookup(string key)
    {
        return this[key] as string;
    }

    public void SetCapacityHint(int capacity)
    {
    }
}
