/*
 * Holds a label, a visibility flag, an index, a comment and a list of entry names, and can copy
 * them from another instance.
 */
namespace Aspose.Cells;

using System.Collections.Generic;

internal sealed class CopyState
{
    internal List<string> entryNames;

    internal string label;

    internal bool isVisible;

    internal int index;

    internal string comment;

    internal CopyState()
    {
        entryNames = new List<string>();
        isVisible = true;
    }

    /// <summary>
    /// Entry names from source are appended, so any names already in this list are kept.
    /// </summary>
    internal void CopyFrom(CopyState source, CopyOptions options)
    {
        label = source.label;
        isVisible = source.isVisible;
        index = source.index;
        comment = source.comment;
        foreach (string item in source.entryNames)
        {
            entryNames.Add(item);
        }
    }
}
