/// <summary>
/// Describes a named element with a type tag, an optional description and a list of entries, and
/// writes itself to an ITextEmitter as nested elements. Visit builds an attribute table from the
/// name, the tag value and, if set, the description. It then opens the element, lets each entry
/// write its own element in the order added, and closes with OnProcessingInstruction using the same
/// name. ElementEntry follows the same pattern with the full name of its type and its entry name,
/// and has no children.
/// </summary>
internal sealed class ElementDescriptor3 : IVisitor4
{
    private string name;
    private Tag2 typeInfo;
    private string description;
    /// <summary>
    /// Kept in insertion order; GetEntries returns this list itself, so changes made by callers
    /// show up in later Visit output.
    /// </summary>
    private System.Collections.Generic.List<ElementDescriptor3.ElementEntry> entries = new System.Collections.Generic.List<ElementDescriptor3.ElementEntry>();
    public ElementDescriptor3(string a, Tag2 b)
    {
        name = a;
        typeInfo = b;
    }
    public void AddEntry(ElementDescriptor3.ElementEntry a)
    {
        entries.Add(a);
    }
    /// <summary>
    /// Wraps the type and name in a new entry, appends it and returns it so the caller can keep a
    /// reference.
    /// </summary>
    public ElementDescriptor3.ElementEntry AddEntry(System.Type a, string b)
    {
        ElementDescriptor3.ElementEntry c = new ElementDescriptor3.ElementEntry(a, b);
        AddEntry(c);
        return c;
    }
    public void SetName(string a)
    {
        name = a;
    }
    public string GetName()
    {
        return name;
    }
    public void SetTypeInfo(Tag2 a)
    {
        typeInfo = a;
    }
    public Tag2 GetTypeInfo()
    {
        return typeInfo;
    }
    public System.Collections.Generic.List<ElementDescriptor3.ElementEntry> GetEntries()
    {
        return entries;
    }
    public void SetDescription(string a)
    {
        description = a;
    }
    public string GetDescription()
    {
        return description;
    }
    public void Visit(ITextEmitter a)
    {
        RecordTable b = new RecordTable();
        b.Add(string.Empty, StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1579568415), GetName());
        b.Add(
            string.Empty,
            StringDecoder2.GetString(1580898588),
            StringDecoder2.GetString(1580898588),
            StringDecoder2.GetString(1579568415),
            GetTypeInfo().GetValue()
        );
        // When no description was set, the attribute is left out entirely rather than written
        // empty.
        if (GetDescription() != null)
        {
            b.Add(string.Empty, StringDecoder2.GetString(1580273369), StringDecoder2.GetString(1580273369), StringDecoder2.GetString(1579568415), GetDescription());
        }
        string c = StringDecoder2.GetString(1580461954);
        a.OnElementStart(string.Empty, c, c, b);
        ICursor2<ElementDescriptor3.ElementEntry> d = new ListCursor3<ElementDescriptor3.ElementEntry>(entries);
        while (d.MoveNext())
        {
            d.Next().Visit(a);
        }
        // Uses the same name c as the opening call, so the entries' elements are emitted between
        // these two emitter calls.
        a.OnProcessingInstruction(string.Empty, c, c);
    }
    internal sealed class ElementEntry : IVisitor4
    {
        private System.Type elementType;
        private string entryName;
        public ElementEntry(System.Type a, string b)
        {
            elementType = a;
            entryName = b;
        }
        public System.Type GetElementType()
        {
            return elementType;
        }
        public string GetEntryName()
        {
            return entryName;
        }
        public void Visit(ITextEmitter a)
        {
            RecordTable b = new RecordTable();
            b.Add(string.Empty, StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1579568415), GetElementType().FullName);
            b.Add(string.Empty, StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1579568415), GetEntryName());
            string c = StringDecoder2.GetString(1579530873);
            a.OnElementStart(string.Empty, c, c, b);
            a.OnProcessingInstruction(string.Empty, c, c);
        }
    }
}
