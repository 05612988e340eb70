/*
 * Keeps a list of distinct strings whose positions act as their indexes. GetOrAddIndex returns the
 * position of an existing string or appends the string, so it never adds a duplicate.
 * IndexOfString returns -1 when the string is absent.
 */
using System.Collections.Specialized;

internal sealed class DiagramStringTable
{
    private Aspose.Diagram.Diagram diagram;

    internal StringCollection strings = new StringCollection();

    internal int GetOrAddIndex(string value)
    {
        if (strings.Contains(value))
        {
            return strings.IndexOf(value);
        }

        // StringCollection.Add returns the new item's position, for example 3 when three strings
        // are already stored.
        return strings.Add(value);
    }

    internal bool HasString(string value)
    {
        return strings.Contains(value);
    }

    internal int IndexOfString(string value)
    {
        int result = -1;
        if (strings.Contains(value))
        {
            result = strings.IndexOf(value);
        }

        return result;
    }

    public DiagramStringTable(Aspose.Diagram.Diagram diagram)
    {
        this.diagram = diagram;
    }
}
