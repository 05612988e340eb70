/*
 * Exposes a map element to script: areas returns a new filtered collection of descendant nodes on
 * every read, and name reads and writes one stored value, defaulting to empty.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLMapElement")]
[Priority(PriorityLevel.High)]
internal sealed class MapElement : HtmlElement
{
    [DomName("areas")]
    public CellList Areas
    {
        get
        {
            AttributeKey3 key = AttributeNames.AttributeNameTable.dizq;
            // Each call builds a new CellCollection around this node, so two reads give different
            // collection objects.
            return new CellCollection(this, NodeFilter.Create(key, (Node3)this));
        }
    }

    [DomName("name")]
    public string Name
    {
        get
        {
            return this.GetStyleValue(AttributeNames.nmp.disr, string.Empty);
        }
        set
        {
            this.SetStyleValue(AttributeNames.nmp.disr, value);
        }
    }
}
