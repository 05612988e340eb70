/*
 * Enumerates the nodes of a linked list held by a Node, starting from GetFirstNode and following
 * NextNode until LastNode has been returned.
 */
using System.Collections;
using System.Diagnostics;

internal sealed class NodeListEnumerator : IEnumerator
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Node list;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Node current;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool isFirst;

    public NodeListEnumerator(Node loginfo)
    {
        this.list = loginfo;
        this.isFirst = true;
    }

    /// <summary>
    /// The first call loads the first node and later calls advance. Once current is null, every
    /// further call returns false until Reset.
    /// </summary>
    public bool MoveNext()
    {
        if (this.isFirst)
        {
            this.isFirst = false;
            this.current = this.list.GetFirstNode();
        }
        else if (this.current != null)
        {
            if (this.current == this.list.LastNode)
            {
                this.current = null;
            }
            else
            {
                this.current = this.current.NextNode;
            }
        }
        return (this.current != null);
    }

    public object Current
    {
        get
        {
            return this.current;
        }
    }

    /// <summary>
    /// Returns to the state before the first MoveNext, with Current null.
    /// </summary>
    public void Reset()
    {
        this.current = null;
        this.isFirst = true;
    }
}
