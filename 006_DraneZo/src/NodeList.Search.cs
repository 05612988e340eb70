/*
 * Keeps a list of child nodes that is itself a ChildNode, so lists can nest. It offers stack-style
 * access through Last and Pop, and indexing that returns null instead of throwing. It also scans
 * for runs of nodes up to a flagged one, makes merge attempts that fall back to a
 * __nabe18147517bd5cecab76f13 call, and prints as '<a b c>'.
 */
using System;
using System.Collections.Generic;
using System.Text;
 
 
internal abstract partial class NodeList : List<ChildNode>, ChildNode
{
    public virtual void __n52afab369e408478cfe21795(bool isCallSetBaseline)
    {
    }
 
    public bool ContainsNode(NodeList result)
    {
        // On refusal, __nabe18147517bd5cecab76f13 is called before false is returned; the overload
        // below does the same for MergeInto.
        if (this.CanMerge(result))
        {
            return true;
        }
        this.__nabe18147517bd5cecab76f13();
        return false;
    }
 
    public bool ContainsNode(NodeList other, bool updateText, ChildSink rect)
    {
        if (this.MergeInto(other, updateText, rect))
        {
            return true;
        }
        this.__nabe18147517bd5cecab76f13();
        return false;
    }
 
    public void Rebuild(NodeVisitor result)
    {
        using (IEnumerator<ChildNode> enumerator = base.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                // Every element must be a TreeNode here, because any other ChildNode makes the
                // cast throw.
                TreeNode element = (TreeNode)enumerator.Current;
                element.bmjd(result.__n1a3fd4f4df84bf334afa766e(new NodeEvent(result, element.bmjc())));
            }
        }
    }
 
    public TreeNode Last()
    {
        if (base.Count != 0)
        {
            return (TreeNode)base[base.Count - 1];
        }
        return null;
    }
 
    public ChildNode Pop()
    {
        if (base.Count == 0)
        {
            return null;
        }
        ChildNode item = base[base.Count - 1];
        base.RemoveAt(base.Count - 1);
        return item;
    }
 
    public TreeNode GetAt(int contentIndex)
    {
        if (contentIndex < base.Count && contentIndex >= 0)
        {
            return (TreeNode)base[contentIndex];
        }
        return null;
    }
 
    protected int FindFirstMatch()
    {
        if (base.Count == 0)
        {
            return -1;
        }
        return this.FindRunEnd(0);
    }
 
    internal int FindRunEnd(int index)
    {
        // Scans from index to the first node whose __n92645c3a165a143b5046986a is true and returns
        // the position just before it. Flags F, F, T from index 0 give 1. A flagged node at index
        // itself, or no flagged node at all, gives index, and an out-of-range index gives -1.
        if (((base.Count == 0) || (index < 0)) || (index >= base.Count))
        {
            return -1;
        }
        TreeNode node = null;
        int i = index;
        int count = base.Count;
        while (i < count)
        {
            node = this.GetAt(i);
            if (node.__n92645c3a165a143b5046986a())
            {
                break;
            }
            i++;
        }
        if (i != index)
        {
            if ((node != null) && node.__n92645c3a165a143b5046986a())
            {
                return (i - 1);
            }
            return index;
        }
        return index;
    }
 
    public override string ToString()
    {
        // Two items print as '<a b>', and an empty list prints as '<>'.
        StringBuilder builder = new StringBuilder("<");
        for (int i = 0; i < base.Count; i++)
        {
            builder.Append(base[i]);
            if (i != (base.Count - 1))
            {
                builder.Append(" ");
            }
        }
        builder.Append(">");
        return builder.ToString();
    }
 
    TreeNode ChildNode.__n1198ab7a72cfce73954916ba()
    {
        return null;
    }
 
    NodeList ChildNode.__n238357ea8abbd0b1e64ec066()
    {
        return this;
    }
 
    bool ChildNode.__nd4cfa90cdfa54b3504c0c668()
    {
        return false;
    }
 
    bool ChildNode.__n3abda96b3c8062e8887c6fa5()
    {
        return true;
    }
}
