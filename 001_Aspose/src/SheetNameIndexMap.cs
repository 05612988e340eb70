/*
 * Reorders a workbook's defined names by a sort key and reports which names changed position.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class SheetNameIndexMap
{
    public SheetNameIndexMap()
    {
    }

    /// <summary>
    /// The key is the name text plus one suffix for workbook-level names (SheetIndex 0), or the
    /// name text, a separator and the upper-cased name of sheet SheetIndex - 1. SortedList keeps
    /// keys ordered, and a repeated key keeps only the last entry. The collection is cleared and
    /// refilled in key order. The returned table maps old index to new index for moved names only,
    /// and is null when nothing moved. E.g. workbook names B then A give {1: 0, 0: 1}.
    /// </summary>
    internal static Hashtable BuildSheetNameMap(WorksheetCollection worksheets)
    {
        int sortedIndex, index;
        Aspose.Cells.Name name;
        NameCollection names;
        SortedList sorted = new SortedList();
        names = worksheets.DefinedNames;

        for (index = 0; index < names.Count; index++)
        {
            name = names[index];
            string key;
            DefinedNameEntry entry;

            if (name.SheetIndex == 0)
            {
                key = name.Text + StringTable.GetString(-301462680);
            }
            else
            {
                string sheetName = worksheets[name.SheetIndex - 1].Name
                     .ToUpper();
                key = name.Text + StringTable.GetString(-301352893) + sheetName;
            }

            entry = new DefinedNameEntry(name);
            entry.OriginalIndex = index;
            sorted[key] = entry;
        }

        names.ClearNames();
        Hashtable indexMap = new Hashtable();
        DefinedNameEntry sortedEntry;

        for (sortedIndex = 0; sortedIndex < sorted.Count; sortedIndex++)
        {
            sortedEntry = (DefinedNameEntry)sorted.GetByIndex(sortedIndex);
            names.AddName(sortedEntry.DefinedName, false);
            
            if (sortedEntry.OriginalIndex != sortedIndex)
            {
                indexMap[sortedEntry.OriginalIndex] = sortedIndex;
            }
        }

        if (indexMap.Count != 0)
        {
            return indexMap;
        }
        
        return null;
    }
}
