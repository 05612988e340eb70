/*
 * Holds NodeContext2 items under a CollectionNode, which the constructor creates with the given
 * parent. AddItem reparents each item's root onto that node through wok before appending it, and
 * returns the item's index. FindById does a linear scan.
 */
using Aspose.Diagram;

internal sealed class ParentedCollection : Collection<NodeContext2>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ParentContext rootNode;
    internal ParentedCollection(ParentContext parent)
    {
        // The node is created with this collection, so its name comes from GetNodeName.
        this.rootNode = new CollectionNode(this, parent);
    }

    internal ParentContext GetRootNode()
    {
        return rootNode;
    }

    /// <summary>
    /// Gets the element value.
    /// </summary>
    internal string GetNodeName()
    {
        // Every instance returns the same static name, Diagram.cxv.
        return Diagram.cxv;
    }

    public int AddItem(NodeContext2 value)
    {
        value.GetRoot().wok(GetRootNode());
        this.InnerList.Add(value);
        // Count minus one is the index of the item just appended. For example, adding to a list of
        // three returns 3.
        int index = this.InnerList.Count - 1;
        return index;
    }

    /// <summary>
    /// Removes an element.
    /// </summary>
    /// <param name="value">A NodeContext2 object.</param>
    public void RemoveItem(NodeContext2 value)
    {
        this.InnerList.Remove(value);
    }

    /// <summary>
    /// Gets the element of specific Id.
    /// </summary>
    /// <param name="id">The id value.</param>
    /// <returns>The element if founded, else null.</returns>
    public NodeContext2 FindById(int id)
    {
        foreach (NodeContext2 pageSheet in this.InnerList)
        {
            // Compares GetDepth against the id and returns the first match. If none matches, the
            // loop ends and the method returns null.
            if (pageSheet.GetDepth() == id)
                return pageSheet;
        }

        return null;
    }

    internal sealed class CollectionNode : ParentContext
    {
        private ParentedCollection collection;

        internal CollectionNode(ParentedCollection pageSheetCollection, ParentContext parent) : base(pageSheetCollection.GetNodeName(), parent)
        {
            this.collection = pageSheetCollection;
        }

        /// <summary>
        /// Builds a node with a null parent.
        /// </summary>
        internal CollectionNode(ParentedCollection pageSheetCollection) : this(pageSheetCollection, null) { }
    }
}
