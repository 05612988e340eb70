/// <summary>
/// Abstract node of a layout tree. Its children are stored in an untyped ArrayList and cast back to
/// LayoutNode10 whenever they are used. The setters for depth, index and formatter recurse, as do
/// ResetState and Close, so one call reaches the whole subtree. SaveState and RestoreState record
/// the path of selected children as a flat list with one integer per level. Subclasses supply the
/// Emit methods.
/// </summary>
internal abstract class LayoutNode10
{
    public int Offset;
    public int Depth;
    public int Index;
    public int SelectedChild;
    public bool IsComplete;
    public ReportElement context;
    public ItemTrack formatter;
    public abstract void EmitBegin(LayoutNode6 node);
    public abstract void EmitEnd();
    public abstract void EmitContent(LayoutNode6 node);
    public string Key = string.Empty;
    public System.Collections.ArrayList Children = new System.Collections.ArrayList();
    public string Text = string.Empty;
    public System.Collections.Hashtable Properties = new System.Collections.Hashtable();
    public string Tag = string.Empty;

    /// <summary>
    /// A null context leaves Key as the empty string.
    /// </summary>
    public LayoutNode10(ReportElement context)
    {
        this.context = context;

        if (context != null)
            Key = context.Key;
    }

    public virtual void AddChild(LayoutNode10 child)
    {
        Children.Add(child);
    }

    /// <summary>
    /// Every descendant receives the same depth as this node, not depth plus one.
    /// </summary>
    public virtual void SetDepth(int depth)
    {
        Depth = depth;

        for (int i = 0; i < Children.Count; i++)
        {
            ((LayoutNode10) Children[i]).SetDepth(depth);
        }
    }

    /// <summary>
    /// Every descendant receives the same index value.
    /// </summary>
    public virtual void SetIndex(int current)
    {
        Index = current;

        for (int i = 0; i < Children.Count; i++)
        {
            ((LayoutNode10) Children[i]).SetIndex(current);
        }
    }

    public virtual ReportElement GetContext()
    {
        return context;
    }

    public virtual void Flush()
    {
    }

    public virtual bool IsLeaf()
    {
        return false;
    }

    public virtual void ResetState()
    {
        // −1 means no child is selected, and RestoreState treats that value as a request to reset.
        SelectedChild = -1;
        Offset = 0;

        for (int i = Children.Count, j = 0; j < i; j++)
        {
            ((LayoutNode10) Children[j]).ResetState();
        }
    }

    public virtual void Close()
    {
        IsComplete = true;

        for (int i = 0; i < Children.Count; i++)
        {
            ((LayoutNode10) Children[i]).Close();
        }
    }

    /// <summary>
    /// Appends this node's selection, then recurses into the selected child only. The chain stops
    /// at a node with no selection or no children. For example, a root selecting 2, whose child
    /// selects 0, whose own child has −1, produces [2, 0, −1].
    /// </summary>
    public virtual System.Collections.ArrayList SaveState(System.Collections.ArrayList value)
    {
        value.Add(SelectedChild);

        if (SelectedChild < 0)
            return value;
        if (Children.Count <= 0)
            return value;

        return ((LayoutNode10) Children[SelectedChild]).SaveState(value);
    }

    public virtual ItemTrack GetFormatter()
    {
        return formatter;
    }

    public virtual bool IsTerminal()
    {
        return false;
    }

    /// <summary>
    /// Consumes the front of a list built by SaveState, one entry per level, so the same list must
    /// be passed down the tree. Restoring [2, 0, −1] sets 2 here, resets children 3 onward and
    /// passes [0, −1] to child 2.
    /// </summary>
    public virtual void RestoreState(System.Collections.ArrayList values)
    {
        SelectedChild = System.Convert.ToInt32(values[0]);
        values.RemoveAt(0);

        if (SelectedChild == -1)
        {
            ResetState();
            return;
        }
        if (SelectedChild != -1 && Children.Count > 0)
        {
            int count = Children.Count;

            // A value of −1000 or lower is stored but restores no children, and the remaining
            // entries stay in the list.
            if (SelectedChild > -1000)
            {
                for (int i = SelectedChild + 1; i < count; i++)
                    ((LayoutNode10)Children[i]).ResetState();

                ((LayoutNode10)Children[SelectedChild]).RestoreState(values);
            }
        }
    }

    public virtual void SetFormatter(ItemTrack value)
    {
        formatter = value;
        for (int i = 0; i < Children.Count; i++)
        {
            ((LayoutNode10) Children[i]).SetFormatter(value);
        }
    }
}
