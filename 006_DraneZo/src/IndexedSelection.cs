/*
 * Selection that carries a list of indices, which a reset clears to null.
 */
using System.Collections.Generic;

internal sealed class IndexedSelection : ControlReference
{
    private List<int> indices;

    internal List<int> GetIndices()
    {
        return indices;
    }

    internal void SetIndices(List<int> value)
    {
        indices = value;
    }

    internal override void OnReset()
    {
        indices = null;
    }

    internal override bool IsEquivalent(CellValue2 other, bool deep = true)
    {
        if (!base.IsEquivalent(other, deep))
        {
            return false;
        }

        if (indices == null)
        {
            return false;
        }

        IndexedSelection selection = other as IndexedSelection;
        if (selection == null)
        {
            return false;
        }

        // Compares by reference: two selections match only when they share the same list instance.
        // A reset selection, whose list is null, never matches.
        return indices == selection.indices;
    }
}
