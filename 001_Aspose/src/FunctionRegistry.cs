/// <summary>
/// Keeps FormulaNode3 entries by name. Resolve returns null for an unknown name. Otherwise it
/// returns a two-slot array: the first slot holds the node flattened against all registered
/// entries, and the second is 14 only when the node name and flattened text match two table
/// strings.
/// </summary>
internal sealed class FunctionRegistry
{
    private System.Collections.Hashtable entries = new System.Collections.Hashtable();
    public FunctionRegistry()
    {
    }
    internal object[] Resolve(string name, Aspose.Cells.Workbook workbook)
    {
        FormulaNode3 node = (FormulaNode3)entries[name];
        if (node == null)
        {
            return null;
        }
        object[] result = new object[2];
        string flattened = node.Flatten(entries);
        result[0] = flattened;
        if (flattened != null && node.Name == StringTable.GetString(-301425439) && flattened == StringTable.GetString(-301320755))
        {
            result[1] = 14;
        }
        return result;
    }
    internal void Register(string name, string nodeName, string text, System.Collections.ArrayList arguments)
    {
        // Hashtable.Add throws ArgumentException on a duplicate name.
        entries.Add(name, new FormulaNode3(nodeName, text, arguments));
    }
}
