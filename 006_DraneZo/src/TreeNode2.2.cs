/*
 * Abstract tree node whose children are kept in an untyped ArrayList and cast back to TreeNode2.
 * Offsets, context, reset and done state are pushed down recursively to every descendant.
 * ChildIndex marks the active child. CollectChildIndices records the path of active indices from
 * this node downward, and RestoreState consumes such a list in the same order to rebuild that
 * path.
 */
using System;
using System.Collections;

internal abstract class TreeNode2
{
    public int Position;
    public int StartOffset;
    public int EndOffset;
    public int ChildIndex;
    public bool IsDone;
    public ActionBase3 Source;
    public LayoutListener Context;

    public abstract void Process(ChangeArgs args);
    public abstract void Finish();
    public abstract void Evaluate(ChangeArgs args);

    public string Name = string.Empty;
    public ArrayList Children = new ArrayList();
    public string Description = string.Empty;
    public Hashtable Attributes = new Hashtable();
    public string Tag = string.Empty;

    /// <summary>
    /// Name is copied from the source only here, and a null source leaves it empty.
    /// </summary>
    public TreeNode2(ActionBase3 source)
    {
        Source = source;
        if (source != null)
        {
            Name = source.Name;
        }
    }

    public virtual void AddChild(TreeNode2 child)
    {
        Children.Add(child);
    }

    public virtual void SetStartOffset(int offset)
    {
        StartOffset = offset;
        for (int i = 0; i < Children.Count; i++)
        {
            ((TreeNode2) Children[i]).SetStartOffset(offset);
        }
    }

    public virtual void SetEndOffset(int offset)
    {
        EndOffset = offset;
        for (int i = 0; i < Children.Count; i++)
        {
            ((TreeNode2) Children[i]).SetEndOffset(offset);
        }
    }

    public virtual ActionBase3 GetSource()
    {
        return Source;
    }

    public virtual void Enter()
    {
    }

    public virtual bool CanAdvance()
    {
        return false;
    }

    /// <summary>
    /// Reset sets ChildIndex to -1, the no-active-child marker on which CollectChildIndices and
    /// RestoreState stop.
    /// </summary>
    public virtual void Reset()
    {
        ChildIndex = -1;
        Position = 0;
        for (int count = Children.Count, i = 0; i < count; i++)
        {
            ((TreeNode2) Children[i]).Reset();
        }
    }

    public virtual void MarkDone()
    {
        IsDone = true;
        for (int i = 0; i < Children.Count; i++)
        {
            ((TreeNode2) Children[i]).MarkDone();
        }
    }

    /// <summary>
    /// Each level appends its own index before descending; for example, a root with ChildIndex 1
    /// whose child 1 has ChildIndex -1 gives [1, -1].
    /// </summary>
    public virtual ArrayList CollectChildIndices(ArrayList list)
    {
        list.Add(ChildIndex);
        if (ChildIndex < 0)
            return list;
        if (Children.Count <= 0)
            return list;
        return ((TreeNode2) Children[ChildIndex]).CollectChildIndices(list);
    }

    public virtual LayoutListener GetContext()
    {
        return Context;
    }

    public virtual bool IsComplete()
    {
        return false;
    }

    /// <summary>
    /// Each level removes the first entry before passing the rest down, so the list is consumed
    /// front to back, matching the order CollectChildIndices wrote it.
    /// </summary>
    public virtual void RestoreState(ArrayList state)
    {
        ChildIndex = Convert.ToInt32(state[0]);
        state.RemoveAt(0);

        // -1 means no active child, so the whole subtree is reset and the rest of the list is left
        // unread.
        if (ChildIndex == -1)
        {
            Reset();
            return;
        }

        if (ChildIndex != -1 && Children.Count > 0)
        {
            int count = Children.Count;
            // An index of -1000 or lower leaves the children untouched and consumes no more
            // entries.
            if (ChildIndex > -1000)
            {
                // Children after the active one are reset while earlier ones keep their state, and
                // then the active child restores itself from the remaining entries.
                for (int i = ChildIndex + 1; i < count; i++)
                {
                    ((TreeNode2) Children[i]).Reset();
                }

                ((TreeNode2) Children[ChildIndex]).RestoreState(state);
            }
        }
    }

    public virtual void SetContext(LayoutListener context)
    {
        Context = context;
        for (int i = 0; i < Children.Count; i++)
        {
            ((TreeNode2) Children[i]).SetContext(context);
        }
    }
}
