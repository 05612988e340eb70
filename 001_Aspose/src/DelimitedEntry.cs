/*
 * Holds an index, a label and a comma-separated value string, and decodes that string lazily into
 * coordinate lists that stay cached until the values change.
 */
using System.Collections;

/// <summary>
/// Represents an indexed, labelled entry holding comma-separated values.
/// </summary>
sealed class DelimitedEntry
{
    private int index;
    private string label;
    private string values;
    private System.Collections.ArrayList parsedItems;

    /// <summary>
    /// Constructor
    /// </summary>
    public DelimitedEntry()
    { }

    internal int GetIndex()
    {
        return this.index;
    }

    internal void SetIndex(int value)
    {
        index = value;

    }


    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        label = value;

    }


    internal string GetValues()
    {
        return this.values;
    }

    internal void SetValues(string value)
    {
        values = value;
        // Drops the cache so the next GetParsedItems call decodes the new string.
        parsedItems = null;

    }


    /// <summary>
    /// Decodes every comma-separated item after the first one.
    /// </summary>
    /// <returns></returns>
    internal System.Collections.ArrayList GetParsedItems()
    {
        if (parsedItems == null)
        {
            parsedItems = new System.Collections.ArrayList();
            // Item 0 is skipped, so for "a,b,c" only "b" and "c" are decoded, giving two lists.
            // Values must be set before this runs, since a null string cannot be split.
            string[] items = values.Split(new char[] { ',' });
            for (int i = 1; i < items.Length; i++)
            {
                System.Collections.ArrayList list = PolylineCodec.DecodeCoordinates(items[i]);
                parsedItems.Add(list);
            }
        }
        return parsedItems;
    }


}
