/// <summary>
/// A node in a tree of name and value entries that writes itself as nested XML elements. AddChild
/// links a child in both directions, and WriteChildren walks the children in insertion order. Each
/// child writes its start element, two attributes, its own children and then its end element, so
/// the output follows the tree depth first.
/// </summary>
internal sealed class LinkedEntry {
    private System.Collections.ArrayList children;
    private int index;
    private string name;
    private string value;
    private LinkedEntry parent;
    public LinkedEntry(int index, string name, string value) {
        this.index = index;
        this.name = name;
        this.value = value;
        children = new System.Collections.ArrayList();
    }
    /// <summary>
    /// The child's parent is overwritten, but the child is not removed from a former parent's list,
    /// so adding it twice makes it appear twice in the output.
    /// </summary>
    public void AddChild(LinkedEntry child) {
        child.SetParent(this);
        children.Add((object)child);
    }
    public void WriteChildren(XmlDocumentWriter writer) {
        for (int position = 0; position < children.Count; position++) {
            LinkedEntry child = (LinkedEntry)children[position];
            child.WriteTo(writer);
        }
    }
    /// <summary>
    /// The attributes are written before any child so that they attach to this element; index is
    /// not written.
    /// </summary>
    private void WriteTo(XmlDocumentWriter writer) {
        writer.WriteString(StringTable.GetString2(-231347225));
        writer.WriteNamedAttribute(StringTable.GetString2(-231439739), name);
        writer.WriteNamedAttribute(StringTable.GetString2(-231470874), value);
        WriteChildren(writer);
        writer.EndElement();
    }
    public int GetIndex() {
        return index;
    }
    public string GetName() {
        return name;
    }
    public string GetValue() {
        return value;
    }
    public LinkedEntry GetParent() {
        return parent;
    }
    public void SetParent(LinkedEntry entry) {
        parent = entry;
    }
}
