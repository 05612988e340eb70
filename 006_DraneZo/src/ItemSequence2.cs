/// <summary>
/// Keeps an ordered list of fragments and gives each linked node a running index that counts across
/// all fragments. AddFragment must come before LinkPosition, because linking appends to the most
/// recent fragment.
/// </summary>
internal class ItemSequence2
{
    private System.Collections.Generic.List<SourceItemList> fragments;
    private int offset;
    protected SourceItemList LastFragment;

    public ItemSequence2()
    {
        fragments = new System.Collections.Generic.List<SourceItemList>();
    }

    public virtual void AddFragment(SourceItemList fragment)
    {
        if (fragment == null)
        {
            throw new System.NullReferenceException(StringDecoder2.DecodeString(1579569012));
        }

        // The offset grows by the previous fragment's count only when a new fragment arrives. For
        // example, after a 3-item first fragment the offset becomes 3, so the first node linked
        // into the second fragment gets index 3 + 1 - 1 = 3.
        if (LastFragment != null)
        {
            offset += LastFragment.GetCount();
        }

        LastFragment = fragment;
        fragments.Add(LastFragment);
    }

    public virtual void LinkPosition(LayoutNode9 node)
    {
        LastFragment.Add(node);
        node.SetGroupIndex(offset + LastFragment.GetCount() - 1);
        node.SetOwner(LastFragment);
    }

    public virtual void Accept(IIdentified item)
    {
    }

    public virtual void Finish()
    {
    }

    public SourceItemList GetLastFragment()
    {
        return LastFragment;
    }

    public int GetFragmentCount()
    {
        return fragments.Count;
    }

    /// <summary>
    /// Fragment numbers start at 1, and passing 0 makes the list indexer throw.
    /// </summary>
    public int GetLength(int fragmentNumber)
    {
        return fragments[fragmentNumber - 1].GetCount();
    }

    public LayoutNode9 GetPosition(int fragmentNumber, int index)
    {
        return fragments[fragmentNumber - 1].GetItem(index);
    }

    public virtual void OnCultureChanged(System.Globalization.CultureInfo culture)
    {
    }
}
