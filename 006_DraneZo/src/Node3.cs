/*
 * Forms a tree of structure nodes. Each node keeps its child nodes plus an ordered entry list that
 * mixes child references, integer content ids and object references. The constructor and AddChild
 * add a child to both lists, and AddIndex records an id in both the entries and the indices list.
 * MoveEntriesTo shifts ids to another node and updates the owning overlay's map. WriteEntries
 * turns the entry list into an mc= value, and EmitChildren renders the children in insertion
 * order.
 */
using System.Collections.Generic;

internal abstract class Node3 : ItemBase
{
    private Node3 parent;
    private List<Node3> children;
    /// <summary>
    /// Ids added through AddIndex. MoveEntriesTo clears this list, and SetIndices can swap in a
    /// caller's list, which later AddIndex calls then append to.
    /// </summary>
    private List<int> indices;
    /// <summary>
    /// Entry order is output order. ValueHolder2 wraps a child node, IndexedItem7 an integer id,
    /// and NodeContext an item with an optional page overlay.
    /// </summary>
    private List<Entry> entries;
    private PageOverlay owner;
    private string name;
    private string label;

    public Node3(RenderContext4 page, Node3 parentElement, PageOverlay provider) : base(page)
    {
        this.children = new List<Node3>();
        this.indices = new List<int>();
        this.entries = new List<Entry>();
        this.parent = parentElement;
        this.owner = provider;
        // A root node passes null and is registered nowhere. Any other node joins its parent's
        // children and entries here, so also passing it to AddChild on the same parent lists it
        // twice.
        if (this.parent != null)
        {
            this.parent.children.Add(this);
            this.parent.entries.Add(new ValueHolder2(this));
        }
    }

    public void EmitChildren(StreamTableWriter semanticBuilder)
    {
        foreach (Node3 child in this.children)
        {
            child.Render(semanticBuilder);
        }
    }
    public SerializableStringList CollectChildNames()
    {
        SerializableStringList rj = new SerializableStringList();
        foreach (Node3 he in this.children)
        {
            rj.Add(he.GetIdentifier());
        }
        return rj;
    }
    public void Write(StreamTableWriter semanticBuilder)
    {
        this.WriteEntries(semanticBuilder);
    }

    internal void WriteEntries(StreamTableWriter semanticBuilder)
    {
        // An empty entry list writes nothing, not even the mc= key.
        if (!(this.entries.Count > 0))
        {
            return;
        }

        semanticBuilder.WriteRaw("mc=");
        // Example: a single entry writes mc=, a newline and that entry. Entries child A and id 5
        // write mc=[, then A's identifier, a newline, 5 and ].
        if (this.entries.Count == 1)
        {
            semanticBuilder.WriteNewLine();
            this.WriteEntry(semanticBuilder, this.entries[0]);
        }
        else
        {
            semanticBuilder.WriteRaw("[");
            bool first = true;
            foreach (Entry item in this.entries)
            {
                if (!first)
                {
                    semanticBuilder.WriteNewLine();
                }
                this.WriteEntry(semanticBuilder, item);
                first = false;
            }
            semanticBuilder.WriteRaw("]");
        }
    }
    /// <summary>
    /// Returns the live list, so a caller's changes show up in this node.
    /// </summary>
    public System.Collections.Generic.List<int> GetIndices()
    {
        return this.indices;
    }
    public void SetIndices(System.Collections.Generic.List<int> lstContent)
    {
        this.indices = lstContent;
    }
    public System.Collections.Generic.List<Entry> GetEntries()
    {
        return this.entries;
    }

    public PageOverlay GetOwner()
    {
        return this.owner;
    }
    public Node3 GetParent()
    {
        return this.parent;
    }
    public void SetParent(Node3 parent)
    {
        this.parent = parent;
    }

    public System.Collections.Generic.List<Node3> GetChildren()
    {
        return this.children;
    }
    public string GetName()
    {
        return this.name;
    }
    public void SetName(string language)
    {
        this.name = language;
    }

    public string GetLabel2()
    {
        return this.label;
    }
    public void SetLabel(string altText)
    {
        this.label = altText;
    }

    private void WriteEntry(StreamTableWriter semanticBuilder, Entry element)
    {
        if (element is ValueHolder2 holder)
        {
            // A child reference is written as the child's identifier, and an id as its decimal
            // number.
            semanticBuilder.WriteRaw(holder.GetHolder().GetIdentifier());
            return;
        }
        if (element is IndexedItem7 indexed)
        {
            semanticBuilder.WriteRaw(indexed.GetIndex().ToString());
            return;
        }else if (element is NodeContext context)
        {
            // An object reference becomes an inline dictionary of Type /OBJR and Obj, with PG only
            // when a page overlay was supplied.
            semanticBuilder.WriteBeginEntry();
            semanticBuilder.WriteNameValue("Type", "/OBJR");
            semanticBuilder.WriteNameValue("Obj", context.GetNode().GetIdentifier());
            if (context.GetContext() != null)
                semanticBuilder.WriteNameValue("PG", context.GetContext().GetIdentifier());
            semanticBuilder.WriteEndArray();
        }
    }

    internal void AddIndex(int structContElemId)
    {
        this.indices.Add(structContElemId);
        this.entries.Add(new IndexedItem7(structContElemId));
    }

    internal void AddNode(ItemBase paragraphItem, PageOverlay provider)
    {
        // A null item is ignored. A null provider is allowed and only drops the PG key on output.
        if (paragraphItem == null)
            return;
        this.entries.Add(new NodeContext(paragraphItem, provider));
    }

    internal void RemoveChild(Node3 childElement)
    {
        if (childElement == null)
            return;
        this.children.Remove(childElement);
        // Walks backwards so RemoveAt does not shift entries not yet visited. Every reference to
        // the child is dropped, not just the first, and the child's own parent field is left
        // unchanged.
        for (int i = this.entries.Count - 1; i >= 0; i--)
        {
            if (this.entries[i] is ValueHolder2 mc)
            {
                if (mc.GetHolder() == childElement)
                {
                    this.entries.RemoveAt(i);
                }
            }
        }
    }

    internal void AddChild(Node3 elementChild)
    {
        if (elementChild == null)
            return;
        // Only this node's lists change; if the child had another parent, that parent still lists
        // it.
        elementChild.SetParent(this);
        this.children.Add(elementChild);
        this.entries.Add(new ValueHolder2(elementChild));
    }

    internal void MoveEntriesTo(Node3 childElement)
    {
        if (childElement == null)
            return;
        // Ids move in their original order and are appended after the child's existing entries.
        // Child references and object references stay on this node.
        for (int i = 0; i < this.entries.Count; i++)
        {
            if (!(this.entries[i] is IndexedItem7 mcid))
                continue;
            int contentItemId = mcid.GetIndex();
            childElement.indices.Add(contentItemId);
            childElement.entries.Add(new IndexedItem7(contentItemId));
            // This node's overlay wins, and the child's is used only when this node has none. With
            // neither, the id moves without a map update.
            PageOverlay parentProvider = this.owner != null ? this.owner : childElement.owner;
            parentProvider?.SetItemAt(contentItemId, childElement);
        }
        // The whole indices list is cleared, including any ids set through SetIndices that had no
        // matching entry.
        this.indices.Clear();
        for (int i = this.entries.Count - 1; i >= 0; i--)
        {
            if (this.entries[i] is IndexedItem7)
            {
                this.entries.RemoveAt(i);
            }
        }
    }

    protected void WriteOwnerBinding(StreamTableWriter semanticBuilder)
    {
        // PG is written only when some entry points at page content and an owner exists; a node
        // holding only child references never gets it.
        if (this.HasContentEntries() && this.owner != null)
        {
            semanticBuilder.WriteNameValue("PG", this.owner.GetIdentifier());
        }
    }

    private bool HasContentEntries()
    {            
        for (int i = 0; i < this.entries.Count; i++)
        {
            if (this.entries[i] is IndexedItem7 || this.entries[i] is NodeContext)
                return true;
        }
        return false;
    }
}
