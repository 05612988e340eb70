/// <summary>
/// Holds fonts keyed by font family and groups keyed by name; both maps are created in
/// RegisterIdentity. Fonts and groups share one name space for duplicate reports. Resolve reports
/// an error when the node has no first child, then checks that shape entries with the same name
/// carry the same definition across all fonts. After that, every candidate filter of each group is
/// applied to this registry. Lookups return null for unknown names.
/// </summary>
internal sealed class ResourceRegistry3 : TreeNodeBase
{
    private System.Collections.Generic.Dictionary<string, GlyphTable2> items;
    private System.Collections.Generic.Dictionary<string, ResourceResolver5> groups;
    public override void ReadIdentity(ParseContext a) { }
    /// <summary>
    /// Both maps are created here, so RegisterItem, RegisterGroup and the lookups need this call to
    /// have run first.
    /// </summary>
    internal override void RegisterIdentity()
    {
        GetRegistry().Register(this);
        items = new System.Collections.Generic.Dictionary<string, GlyphTable2>();
        groups = new System.Collections.Generic.Dictionary<string, ResourceResolver5>();
    }
    internal override void Resolve()
    {
        if (firstChild == null)
        {
            ReportError(StringDecoder2.GetString(1579544534));
        }
        CheckConflictingDefinitions();
        ApplyFilters();
    }
    internal override void OnAttributeSet(IViewportInfo a, string b, string c)
    {
        // Only one attribute name is checked; for that attribute, any value other than the two
        // accepted strings is reported as invalid.
        if (StringDecoder2.GetString(1580666737).Equals(b) && !c.Equals(StringDecoder2.GetString(1580716155)) && !c.Equals(StringDecoder2.GetString(1580717016)))
        {
            ReportInvalidAttribute(a, b, c);
        }
    }
    private void CheckConflictingDefinitions()
    {
        // Maps each shape name to the last definition seen. A different definition is reported and
        // then stored in its place, so a third font is compared against the second, not the first.
        System.Collections.Generic.Dictionary<string, string> b = new System.Collections.Generic.Dictionary<string, string>();
        foreach (GlyphTable2 g in items.Values)
        {
            foreach (ShapeElement a in g.GetEntries2().Values)
            {
                if (b.ContainsKey(a.GetName()))
                {
                    string c = b[a.GetName()];
                    if (!c.Equals(a.GetDefinition()))
                    {
                        GetErrorHandler().ReportConflict(
                            this,
                            a.GetName(),
                            c,
                            a.GetDefinition(),
                            GetLocation()
                        );
                    }
                }
                b[a.GetName()] = a.GetDefinition();
            }
        }
    }
    private void ApplyFilters()
    {
        foreach (ResourceResolver5 d in groups.Values)
        {
            foreach (IFilterSettings a in d.GetCandidates())
            {
                a.Apply(this);
            }
        }
    }
    /// <summary>
    /// A duplicate font family is reported, and the first font registered under a name already
    /// in the items map is kept. A name that is only taken by a group is added without an
    /// exception.
    /// </summary>
    internal void RegisterItem(GlyphTable2 a)
    {
        string b = a.GetFontFamily();
        if (IsNameTaken(b))
        {
            GetErrorHandler().ReportDuplicate(this, GetQualifiedName(), b, a.GetLocation());
        }
        if (!items.ContainsKey(b))
        {
            items.Add(b, a);
        }
    }
    private bool IsNameTaken(string a)
    {
        return items.ContainsKey(a) || groups.ContainsKey(a);
    }
    public GlyphTable2 FindItem(string a)
    {
        // Null means no font is registered under that family; groups are not consulted here.
        return items.ContainsKey(a) ? items[a] : null;
    }
    /// <summary>
    /// Groups are checked against fonts too. As with RegisterItem, a name repeated inside the
    /// groups map keeps the first group after the report.
    /// </summary>
    internal void RegisterGroup(string a, ResourceResolver5 b)
    {
        if (IsNameTaken(a))
        {
            GetErrorHandler().ReportDuplicate(this, GetQualifiedName(), a, b.GetLocation());
        }
        if (!groups.ContainsKey(a))
        {
            groups.Add(a, b);
        }
    }
    public ResourceResolver5 FindGroup(string a)
    {
        return groups.ContainsKey(a) ? groups[a] : null;
    }
    /// <summary>
    /// Returns true as soon as any font has an entry with that name; with no fonts registered the
    /// answer is false.
    /// </summary>
    public bool ContainsMatch(string a)
    {
        foreach (GlyphTable2 e in items.Values)
        {
            if (e.HasEntryNamed(a))
            {
                return true;
            }
        }
        return false;
    }
    public override string GetTagName()
    {
        return StringDecoder2.GetString(1580719530);
    }
    public override int GetKindId()
    {
        return 38;
    }
}
