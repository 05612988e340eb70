/// <summary>
/// Scriptable HTMLDataListElement whose options property hands out one collection. That collection
/// is built once in the constructor from this element and a node filter keyed on the option entry
/// of the attribute name table.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLDataListElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class DataListElement : HtmlElement
{
    private readonly CellCollection options;
    internal DataListElement(ElementContext2 context, DocumentContext document) : base(context, document)
    {
        NodeFilter filter = NodeFilter.Create(AttributeNames.AttributeNameTable.Option, (Node3)document);
        options = new CellCollection(this, filter);
    }
    [DomName("options")]
    public CellList Options
    {
        get
        {
            // Returns the same instance on every read.
            return options;
        }
    }
}
