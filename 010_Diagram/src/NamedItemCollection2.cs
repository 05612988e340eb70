/*
 * Collection of DxfTable items that supports lookup by name and adding to or removing from the
 * inner list.
 */
using System.Diagnostics;
using Aspose.Diagram;

internal sealed class NamedItemCollection2 : Aspose.Diagram.Collection<DxfTable> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bzm owner;

    public NamedItemCollection2(bzm owner) {
        this.owner = owner;
    }

    /// <summary>
    /// Linear scan that returns the first table with an exactly equal name, or null. With duplicate
    /// names, later entries are never found.
    /// </summary>
    public DxfTable FindByName(string name) {
        foreach (DxfTable table in this.InnerList) {
            if (table.GetName2() == name) {
                return table;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the new item's index, which is the count minus one after appending.
    /// </summary>
    public int Add(DxfTable table) {
        this.InnerList.Add(table);
        int result = this.InnerList.Count - 1;
        return result;
    }

    public void Remove(DxfTable table) {
        this.InnerList.Remove(table);
    }
}
