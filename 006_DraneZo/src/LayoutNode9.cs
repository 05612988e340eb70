/*
 * Holds one node of a layout tree: its ordinal, type name, bounds, label and an optional style
 * tree, plus named subscriptions and several tables of marker handlers. Subscribe registers
 * providers under a name. Collect later hands a list of nodes to them once and drops the name, or
 * parks the list in pendingItems while no style tree is attached. MergeProperties files incoming
 * markers into tables chosen by its flags, and FindProperty reads them back in an order chosen by
 * the property id. The page, layout and area accessors all reach through the style tree, so they
 * need one to be set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class LayoutNode9 : MetadataCollection, ISymbolProvider
{
    #region Fields
    /// <summary>
    /// Ordinal and groupIndex default to -1 when no constructor or setter assigns them.
    /// </summary>
    private int ordinal = -1;
    private string typeName;
    private RectangleF bounds;
    private RegionShape2 styleTree;
    private string label;
    private bool isAnonymous;
    private string elementName;
    private SourceItemList owner;

    private List<string> declaredNames = new List<string>();
    /// <summary>
    /// Created eagerly, but Collect sets it to null once its last name is removed; Subscribe
    /// recreates it.
    /// </summary>
    private Dictionary<string, List<ISymbolProvider>> subscribers = new Dictionary<string, List<ISymbolProvider>>();
    /// <summary>
    /// Created on first use by Collect; it holds the lists handed over while the style tree is
    /// null, one per name.
    /// </summary>
    private Dictionary<string, List<LayoutNode9>> pendingItems;
    private Dictionary<string, MarkerClassHandler> primaryMarkers;
    private Dictionary<string, MarkerClassHandler> wrapperMarkers;
    private Dictionary<string, MarkerClassHandler> inheritedMarkers;
    private Dictionary<string, MarkerClassHandler> captionMarkers;
    private Dictionary<string, MarkerClassHandler> retrievedMarkers;
    private int groupIndex = -1;
    #endregion Fields

    #region Constructors
    public LayoutNode9() { }

    /// <summary>
    /// Width comes from the secondary font's slot and height from the primary font's slot. The
    /// style tree must be assigned before CreateLayout runs, because CreateLayout reaches through
    /// GetStyleTree and would fail on null; its returned PartitionSet is discarded.
    /// </summary>
    public LayoutNode9(GlyphTable2 source, int ordinal, string typeName, bool anonymous, bool createLayout)
    {
        label = source.GetFontFamily();
        this.AddItems(source.GetEntries());
        this.AddProperties(source.GetLabels());
        isAnonymous = anonymous;
        int width = ((ITimingValues)source.GetSecondaryFont()).GetSlot();
        int height = ((ITimingValues)source.GetPrimaryFont()).GetSlot();
        this.ordinal = ordinal;
        this.typeName = typeName;
        this.bounds = new RectangleF(0f, 0f, (float)width, (float)height);
        this.styleTree = new RegionShape2(source);
        this.CreateLayout(createLayout);
    }

    /// <summary>
    /// Copies the base items and properties only when they are present, and takes its style tree
    /// from other.styleTree.fatc(), so other must have a style tree. Owner, element name, declared
    /// names, subscriptions and marker tables are not copied, and the new node starts with an empty
    /// subscriber table.
    /// </summary>
    public LayoutNode9(LayoutNode9 other)
    {
        if (other.drmu != null)
        {
            this.AddItems(other.drmu);
        }
        if (other.propertyMap != null)
        {
            this.AddProperties(other.propertyMap);
        }
        this.groupIndex = other.groupIndex;
        this.ordinal = other.ordinal;
        this.typeName = other.typeName;
        this.styleTree = (RegionShape2)other.styleTree.fatc();
        this.bounds = other.bounds;
        this.label = other.label;
        this.isAnonymous = other.isAnonymous;
    }

    /// <summary>
    /// Leaves the style tree null, so Collect buffers into pendingItems, AddLayoutItem does
    /// nothing, and the page, layout and area accessors fail until SetStyleTree is called.
    /// </summary>
    public LayoutNode9(RectangleF bounds, int ordinal, string typeName, string label, bool anonymous)
    {
        this.bounds = bounds;
        this.ordinal = ordinal;
        this.typeName = typeName;
        this.label = label;
        this.isAnonymous = anonymous;
    }
    #endregion Constructors

    #region Properties
    public void SetOwner(SourceItemList value)
    {
        this.owner = value;
    }
    public SourceItemList GetOwner() => this.owner;
    public RectangleF GetBounds() => this.bounds;
    public RegionShape2 GetStyleTree() => this.styleTree;
    public void SetStyleTree(RegionShape2 value)
    {
        this.styleTree = value;
    }
    public int GetOrdinal() => this.ordinal;
    public string GetTypeName() => this.typeName;
    public void SetGroupIndex(int value)
    {
        this.groupIndex = value;
    }
    public int GetGroupIndex() => this.groupIndex;
    public void SetElementName(string value)
    {
        this.elementName = value;
    }
    /// <summary>
    /// Throws when no element name has been set, naming the node through ToString in the message.
    /// </summary>
    public string GetElementName()
    {
        if (this.elementName == null)
        {
            throw new Exception(StringDecoder2.GetString(1579569048) + this.ToString());
        }
        return this.elementName;
    }
    /// <summary>
    /// Null names are ignored and duplicates are kept, so HasDeclaredName only tests for presence.
    /// </summary>
    public void AddDeclaredName(string name)
    {
        if (name != null)
        {
            this.declaredNames.Add(name);
        }
    }
    public bool HasDeclaredName(string name) => this.declaredNames.Contains(name);
    #endregion Properties

    #region Routines
    public void Subscribe(string name, ISymbolProvider subscriber)
    {
        if (this.subscribers == null)
        {
            this.subscribers = new Dictionary<string, List<ISymbolProvider>>();
        }
        if (!this.subscribers.TryGetValue(name, out List<ISymbolProvider> list))
        {
            list = new List<ISymbolProvider>();
            this.subscribers.Add(name, list);
        }
        list.Add(subscriber);
    }
    /// <summary>
    /// Returns true when no subscriptions remain, whether the table is empty or has been dropped by
    /// Collect.
    /// </summary>
    public bool HasItems()
    {
        if (this.subscribers != null)
        {
            return this.subscribers.Count == 0;
        }
        return true;
    }
    /// <summary>
    /// Returns null after Collect has dropped the table, and an empty array for a node that never
    /// had subscribers.
    /// </summary>
    public string[] Names()
    {
        if (this.subscribers == null)
        {
            return null;
        }
        string[] array = new string[this.subscribers.Keys.Count];
        int index = 0;
        foreach (string text in this.subscribers.Keys)
        {
            array[index] = text;
            index++;
        }
        return array;
    }
    /// <summary>
    /// Without a style tree the list is stored under the name instead of being forwarded, and
    /// Dictionary.Add throws if that name was already stored. After either branch, a non-null list
    /// also removes the name from subscribers, so each subscription is served once. A null list is
    /// forwarded but leaves the subscriptions in place.
    /// </summary>
    public void Collect(string name, List<LayoutNode9> items)
    {
        List<ISymbolProvider> list;
        if (this.styleTree == null)
        {
            if (this.pendingItems == null)
            {
                this.pendingItems = new Dictionary<string, List<LayoutNode9>>();
            }
            this.pendingItems.Add(name, items);
        }
        else if (this.subscribers != null && this.subscribers.TryGetValue(name, out list))
        {
            foreach (ISymbolProvider subscriber in list)
            {
                subscriber.Collect(name, items);
            }
        }
        if (this.subscribers != null && items != null)
        {
            this.subscribers.Remove(name);
            if (this.subscribers.Count == 0)
            {
                this.subscribers = null;
            }
        }
    }
    /// <summary>
    /// Null input is ignored. With inherited and primary both set, each key goes into
    /// primaryMarkers and inheritedMarkers only if it is absent, so the first handler wins, but it
    /// overwrites wrapperMarkers, so the last handler wins. With inherited alone, only
    /// inheritedMarkers gets new keys, and again the first wins. Without inherited, caption decides
    /// whether captionMarkers is overwritten, and retrievedMarkers is always overwritten. Primary
    /// is ignored in that case, and caption is ignored when inherited is set.
    /// </summary>
    public void MergeProperties(Dictionary<string, MarkerClassHandler> markers, bool inherited, bool primary, bool caption)
    {
        if (markers == null)
        {
            return;
        }
        if (inherited)
        {
            if (primary)
            {
                if (this.primaryMarkers == null)
                {
                    this.primaryMarkers = new Dictionary<string, MarkerClassHandler>();
                }
                if (this.inheritedMarkers == null)
                {
                    this.inheritedMarkers = new Dictionary<string, MarkerClassHandler>();
                }
                foreach (string text in markers.Keys)
                {
                    string text2 = text;
                    if (!this.primaryMarkers.ContainsKey(text2))
                    {
                        this.primaryMarkers.Add(text2, markers[text2]);
                    }
                    if (!this.inheritedMarkers.ContainsKey(text2))
                    {
                        this.inheritedMarkers.Add(text2, markers[text2]);
                    }
                }
                if (this.wrapperMarkers == null)
                {
                    this.wrapperMarkers = new Dictionary<string, MarkerClassHandler>();
                }
                foreach (KeyValuePair<string, MarkerClassHandler> keyValuePair in markers)
                {
                    this.wrapperMarkers[keyValuePair.Key] = keyValuePair.Value;
                }
                return;
            }
            if (this.inheritedMarkers == null)
            {
                this.inheritedMarkers = new Dictionary<string, MarkerClassHandler>();
            }
            foreach (string text3 in markers.Keys)
            {
                if (!this.inheritedMarkers.ContainsKey(text3))
                {
                    this.inheritedMarkers.Add(text3, markers[text3]);
                }
            }
            return;
        }
        else
        {
            if (caption)
            {
                if (this.captionMarkers == null)
                {
                    this.captionMarkers = new Dictionary<string, MarkerClassHandler>();
                }
                foreach (KeyValuePair<string, MarkerClassHandler> keyValuePair2 in markers)
                {
                    this.captionMarkers[keyValuePair2.Key] = keyValuePair2.Value;
                }
            }
            if (this.retrievedMarkers == null)
            {
                this.retrievedMarkers = new Dictionary<string, MarkerClassHandler>();
            }
            foreach (KeyValuePair<string, MarkerClassHandler> keyValuePair3 in markers)
            {
                this.retrievedMarkers[keyValuePair3.Key] = keyValuePair3.Value;
            }
            return;
        }
    }
    /// <summary>
    /// Each supported id names a first table and, for some ids, a fallback consulted only when the
    /// first gives nothing; any other id returns null. For example, a handler merged only with
    /// inherited false is found under FO_WRAPPER or FO_TABLE_CAPTION through retrievedMarkers, but
    /// FO_MULTI_TOGGLE and FO_PAGE_SEQUENCE_MASTER return null for it.
    /// </summary>
    public MarkerClassHandler FindProperty(string name, int propertyId)
    {
        MarkerClassHandler result = null;
        switch ((PropertyId)propertyId)
        {
            case PropertyId.FO_MULTI_TOGGLE:
                if (this.inheritedMarkers != null)
                {
                    this.inheritedMarkers.TryGetValue(name, out result);
                }
                break;
            case PropertyId.FO_WRAPPER:
                if (this.wrapperMarkers != null)
                {
                    this.wrapperMarkers.TryGetValue(name, out result);
                }
                if (result != null || this.retrievedMarkers == null)
                {
                    break;
                }
                this.retrievedMarkers.TryGetValue(name, out result);
                break;
            case PropertyId.FO_TABLE_CAPTION:
                if (this.captionMarkers != null)
                {
                    this.captionMarkers.TryGetValue(name, out result);
                }
                if (result == null && this.retrievedMarkers != null)
                {
                    this.retrievedMarkers.TryGetValue(name, out result);
                }
                break;
            case PropertyId.FO_PAGE_SEQUENCE_MASTER:
                if (this.primaryMarkers != null)
                {
                    this.primaryMarkers.TryGetValue(name, out result);
                }
                if (result != null || this.inheritedMarkers == null)
                {
                    break;
                }
                this.inheritedMarkers.TryGetValue(name, out result);
                break;
        }
        return result;
    }
    /// <summary>
    /// Has no body, so calling it leaves every field unchanged.
    /// </summary>
    public void Reset()
    {
    }
    /// <summary>
    /// Only the style tree and bounds are set here; every other field comes from base.CopyInto and
    /// the parameterless constructor's defaults. Like the copy constructor, it needs a non-null
    /// style tree.
    /// </summary>
    public object Clone()
    {
        LayoutNode9 copy = (LayoutNode9)base.CopyInto(new LayoutNode9());
        copy.styleTree = (RegionShape2)this.styleTree.fatc();
        copy.bounds = this.bounds;
        return copy;
    }
    /// <summary>
    /// Afterwards Collect buffers instead of forwarding, and AddLayoutItem drops items.
    /// </summary>
    public void ClearStyleTree()
    {
        this.styleTree = null;
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(64);
        stringBuilder.Append(StringDecoder2.GetString(1579568666)).Append(this.GetTypeName());
        return stringBuilder.ToString();
    }
    #endregion

    #region Accessors
    public string GetLabel() => this.label;
    public bool IsAnonymous() => this.isAnonymous;
    /// <summary>
    /// Reads the page info from child 58 of the style tree; CreateLayout and GetLayout both go
    /// through its GetChildren5() object.
    /// </summary>
    public ContainerNode7 GetPageInfo() => (ContainerNode7)(object)this.GetStyleTree().fata(58).fkcj();
    public PartitionSet CreateLayout(bool push) => this.GetPageInfo().GetChildren5().PushScope(push);
    public PartitionSet GetLayout() => this.GetPageInfo().GetChildren5().Top();
    public SizeAccumulator GetOuterArea() => this.GetLayout().GetCurrentSegment();
    public SizeAccumulator GetInnerArea() => this.GetLayout().AdvanceSegment();
    public ContentGroup2 GetChild(int index) => this.GetStyleTree().fata(index).fkcj();
    /// <summary>
    /// Silently ignores the item when no style tree is set.
    /// </summary>
    public void AddLayoutItem(ILayoutSource item)
    {
        if (this.styleTree != null)
        {
            this.styleTree.fatf(item);
        }
    }
    #endregion
}
