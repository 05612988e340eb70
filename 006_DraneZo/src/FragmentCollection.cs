/*
 * Holds an ordered list of text fragments together with a text state, an optional hyperlink
 * parent, a dirty flag and links to a parent and a child fragment. Visitors handle it through
 * their table visit.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class FragmentCollection : Fragment
{
    private readonly List<TextFragment> fragments;
    /// <summary>
    /// Adding a fragment does not add anything to this set. It is filled only by code that writes
    /// to it directly.
    /// </summary>
    public readonly HashSet<int> FragmentIds;
    public readonly HyperlinkInfo Parent;
    public readonly TextState State;
    private bool dirty;
    private Fragment parentFragment;
    private Fragment childFragment;

    public FragmentCollection(TextState state)
    {
        this.State = state;
        this.fragments = new List<TextFragment>();
        this.FragmentIds = new HashSet<int>();
    }

    public FragmentCollection(HyperlinkInfo parent, TextState state) : this(state)
    {
        this.Parent = parent;
    }

    public bool IsDirty()
    {
        return this.dirty;
    }

    public void SetDirty(bool value)
    {
        this.dirty = value;
    }

    /// <summary>
    /// Returns the live list as a read-only view, so fragments added later show up through a view
    /// that was taken earlier.
    /// </summary>
    public IReadOnlyList<TextFragment> GetFragments()
    {
        return this.fragments;
    }

    /// <summary>
    /// Checks the hyperlink parent given to the constructor, not the fragment set by SetParent.
    /// </summary>
    public bool HasParent()
    {
        return this.Parent != null;
    }

    public void AddFragment(TextFragment fragment)
    {
        this.fragments.Add(fragment);
    }

    public Fragment GetParent()
    {
        return this.parentFragment;
    }

    public void SetParent(Fragment value)
    {
        this.parentFragment = value;
    }

    public Fragment GetChild()
    {
        return this.childFragment;
    }

    public void SetChild(Fragment value)
    {
        this.childFragment = value;
    }

    public void Accept(IVisitor2 visitor)
    {
        // The visitor is sent to its table visit, not to a fragment-specific one.
        visitor.VisitTable(this);
    }
}
