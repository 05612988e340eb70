/*
 * Keeps a tree of nodes, each holding one record writer, and walks it depth first. Commit first
 * stores the direct child count on a NamedStringRecord writer and then recurses into the children.
 * CollectBytes and WriteTo handle all children before the node's own writer, so output is in
 * post-order. GetByteCount sums the arrays that CollectBytes returns. AddChild keeps the parent
 * link and the child list in step, while SetParent and SetChildren each change only one side.
 */
using System;
using System.Collections;

/// <summary>
/// Node in a tree of records; children are serialized before the node itself.
/// </summary>
internal sealed class ByteWriter
{
    private ByteWriter parent;
    /// <summary>
    /// Created lazily by AddChild or GetChildren. A leaf keeps null here, and Commit, CollectBytes
    /// and WriteTo treat that like an empty list.
    /// </summary>
    private ArrayList children;

    private Style style;
    internal int index = 0;
    /// <summary>
    /// Every node in the tree needs a writer before CollectBytes or WriteTo run, since both call it
    /// for each node unconditionally.
    /// </summary>
    private RecordBase writer;
    internal string label;

    internal ByteWriter()
    {
    }

    /// <summary>
    /// Adds a child record and makes this node its parent.
    /// </summary>
    internal void AddChild(ByteWriter record)
    {
        if (children == null)
        {
            children = new ArrayList();
        }

        children.Add(record);
        record.parent = this;
    }

    internal ByteWriter GetParent()
    {
        return parent;
    }

    internal void SetParent(ByteWriter parent)
    {
        this.parent = parent;
    }

    internal ArrayList GetChildren()
    {
        if (children == null)
        {
            children = new ArrayList();
        }

        return children;
    }

    internal void SetChildren(ArrayList records)
    {
        this.children = records;
    }

    internal Style GetStyle()
    {
        return this.style;
    }

    internal void SetStyle(Style inheritedpropertynode)
    {
        this.style = inheritedpropertynode;
    }

    internal RecordBase GetWriter()
    {
        return writer;
    }

    internal void SetWriter(RecordBase bmr)
    {
        writer = bmr;
    }

    public void Commit()
    {
        // Only a NamedStringRecord writer gets a code, equal to the number of direct children,
        // e.g. 3 for a node with three children; grandchildren are not counted.
        if (children != null && writer != null && writer is NamedStringRecord)
        {
            ((NamedStringRecord)GetWriter()).SetCode(children.Count);
        }

        if (children != null && children.Count > 0)
        {
            foreach (ByteWriter record in children)
            {
                record.Commit();
            }
        }
    }

    public ArrayList CollectBytes()
    {
        ArrayList result = new ArrayList();
        if (children != null && children.Count > 0)
        {
            IEnumerator list = children.GetEnumerator();
            try
            {
                while (list.MoveNext())
                {
                    ByteWriter record = (ByteWriter)list.Current;
                    ArrayList bytes = record.CollectBytes();
                    // Flattens the child's list so the result stays a single level of byte arrays
                    // instead of nested lists.
                    foreach (byte[] rbytes in bytes)
                    {
                        result.Add(rbytes);
                    }
                }
            }
            finally
            {
                IDisposable disposable = list as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        // Serialize the root node after its children are serialized.
        result.Add(GetWriter().SerializeBytes());

        return result;
    }

    public void WriteTo(LayoutMetrics2 p)
    {
        if (children != null && children.Count > 0)
        {
            foreach (ByteWriter record in children)
            {
                record.WriteTo(p);
            }
        }

        GetWriter().WriteTo(p);
    }

    /// <summary>
    /// Returns the number of bytes that this node takes in serialized form.
    /// </summary>
    public int GetByteCount()
    {
        int size = 0;
        // Serializes the whole subtree just to measure it, e.g. a node with two leaf children
        // yields three arrays whose lengths are summed.
        ArrayList test = CollectBytes();
        for (var i = 0; i < test.Count; i++)
        {
            size += ((byte[])test[i]).Length;
        }

        return size;
    }
}
