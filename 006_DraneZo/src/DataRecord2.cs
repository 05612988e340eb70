/*
 * Holds a record's settings, names, flags, bounds and page elements behind plain get/set pairs,
 * and exposes them through IBlockProvider as a flat list of labeled child nodes. GetTables yields
 * an empty array, while GetGlyphs emits one ChildNode per field in a fixed order and then one per
 * page element, each label taken from StringTable5. The eight flags and the two child nodes have
 * no accessors here, so GetGlyphs is the only place that reads them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
internal sealed class DataRecord2 : IBlockProvider
{
    private DocumentSettings3 baseSource ;
    private ParentScope parentScope ;
    private OptionsHolder owner ;
    private string displayName ;
    private string sourceKey ;
    private string label ;
    private bool flag1 ;
    private bool flag2 ;
    private bool flag3 ;
    private bool flag4 ;
    private bool flag5 ;
    private bool flag6 ;
    private bool flag7 ;
    private ChildNode7 childNodeA ;
    private ChildNode7 childNodeB ;
    private ElementKind19 kind ;
    private bool flag8 ;
    private bool enabled ;
    private ElementSet valueType ;
    private bool isSelected ;
    private BoundsRect3 bounds ;
    /// <summary>
    /// Starts as an empty list so GetGlyphs can enumerate a fresh record; SetItems can replace it,
    /// and a null list would make that enumeration throw.
    /// </summary>
    private List<PageElement2> items = new List<PageElement2>();
    internal DataRecord2()
    {
    }

    internal bool GetEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool a)
    {
        this.enabled = a;
    }

    internal DocumentSettings3 GetBaseSource()
    {
        return this.baseSource;
    }

    internal void SetBaseSource(DocumentSettings3 a)
    {
        this.baseSource = a;
    }

    internal ParentScope GetParentScope()
    {
        return this.parentScope;
    }

    internal void SetParentScope(ParentScope a)
    {
        this.parentScope = a;
    }

    internal OptionsHolder GetOwner()
    {
        return this.owner;
    }

    internal void SetOwner(OptionsHolder a)
    {
        this.owner = a;
    }

    internal string GetDisplayName()
    {
        return this.displayName;
    }

    internal void SetDisplayName(string a)
    {
        this.displayName = a;
    }

    internal string GetSourceKey()
    {
        return this.sourceKey;
    }

    internal void SetSourceKey(string a)
    {
        this.sourceKey = a;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string a)
    {
        this.label = a;
    }

    internal ElementKind19 GetKind()
    {
        return this.kind;
    }

    internal void SetKind(ElementKind19 a)
    {
        this.kind = a;
    }

    internal bool GetIsSelected()
    {
        return this.isSelected;
    }

    internal void SetIsSelected(bool a)
    {
        this.isSelected = a;
    }

    internal BoundsRect3 GetBounds()
    {
        return this.bounds;
    }

    internal void SetBounds(BoundsRect3 a)
    {
        this.bounds = a;
    }

    /// <summary>
    /// Returns the live list, not a copy, so elements a caller adds or removes show up in the next
    /// GetGlyphs result.
    /// </summary>
    internal List<PageElement2> GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Stores the caller's list reference itself, so later changes the caller makes to that list
    /// are seen by this record.
    /// </summary>
    internal void SetItems(List<PageElement2> a)
    {
        this.items = a;
    }

    internal ElementSet GetValueType()
    {
        return this.valueType;
    }

    internal void SetValueType(ElementSet a)
    {
        this.valueType = a;
    }

    /// <summary>
    /// Returns a new zero-length array on each call, so callers can iterate the result without a
    /// null check.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        QualifiedName2[] result;
        result = new QualifiedName2[0];
        return result;
    }

    /// <summary>
    /// Builds the nodes in a fixed order: twenty field nodes ending with valueType, then the page
    /// elements in list order, so a record holding three items yields twenty-three nodes. sourceKey
    /// has accessors but is not among the emitted nodes.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        List<ChildNode> list;
        list = new List<ChildNode>();
        list.Add(new ChildNode(StringTable5.Lookup(-844725200), this.baseSource));
        list.Add(new ChildNode(StringTable5.Lookup(-844736253), this.parentScope));
        list.Add(new ChildNode(StringTable5.Lookup(-844727583), this.owner));
        list.Add(new ChildNode(StringTable5.Lookup(-844726007), this.displayName));
        list.Add(new ChildNode(StringTable5.Lookup(-844725990), this.label));
        list.Add(new ChildNode(StringTable5.Lookup(-844725962), this.flag1));
        list.Add(new ChildNode(StringTable5.Lookup(-844725822), this.flag2));
        list.Add(new ChildNode(StringTable5.Lookup(-844725807), this.flag3));
        list.Add(new ChildNode(StringTable5.Lookup(-844725779), this.flag4));
        list.Add(new ChildNode(StringTable5.Lookup(-844725765), this.flag5));
        list.Add(new ChildNode(StringTable5.Lookup(-844725878), this.flag6));
        list.Add(new ChildNode(StringTable5.Lookup(-844725862), this.flag7));
        list.Add(new ChildNode(StringTable5.Lookup(-844725826), this.childNodeA));
        list.Add(new ChildNode(StringTable5.Lookup(-844725681), this.childNodeB));
        list.Add(new ChildNode(StringTable5.Lookup(-844725679), this.kind));
        list.Add(new ChildNode(StringTable5.Lookup(-844725657), this.flag8));
        list.Add(new ChildNode(StringTable5.Lookup(-844725653), this.enabled));
        list.Add(new ChildNode(StringTable5.Lookup(-844725646), this.isSelected));
        list.Add(new ChildNode(StringTable5.Lookup(-844725640), this.bounds));
        // valueType is the only field passed with a second looked-up string besides its label,
        // using the three-argument ChildNode constructor.
        list.Add(new ChildNode(StringTable5.Lookup(-844726934), StringTable5.Lookup(-845097067), this.valueType));
        foreach (PageElement2 item in this.items)
        {
            // Every element gets the same label, so elements are told apart only by their position
            // in the result.
            list.Add(new ChildNode(StringTable5.Lookup(-844725564), item));
        }
        return list.ToArray();
    }
}
