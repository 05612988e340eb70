/// <summary>
/// Layout node that tracks a level, a dirty flag, a size, an owner and an order, and grows its
/// Height by the total height of the children it absorbs. Whether an appended child adds height
/// depends on mergeEnabled and the child's level, but every appended or merged child is passed to
/// OnAttached.
/// </summary>
internal class ItemLayout : ElementNode8
{
    private int level;
    private bool dirty;
    private int width;
    private int height;
    private BlockValue owner;
    private int order;
    protected bool mergeEnabled = true;
    public ItemLayout()
    {
    }
    public override void Append2(ItemLayout a)
    {
        Append2(a, true);
    }
    public void Append2(ItemLayout a, bool b)
    {
        // Height grows by the child's total height when b and mergeEnabled are both set and the
        // child's level is 0 or 1. It also grows when mergeEnabled is set and the child's level is
        // 4, whatever b is.
        if (b && mergeEnabled && a.HasSimpleLevel())
        {
            Height = Height + a.ComputeTotalHeight();
        }
        else if (mergeEnabled && a.GetLevel() == 4)
        {
            Height = Height + a.ComputeTotalHeight();
        }
        OnAttached(a);
    }
    public void MergeFrom(Container3 a)
    {
        // Unlike Append2, a container always adds its total height.
        Height = Height + a.ComputeTotalHeight();
        OnAttached(a);
    }
    public void SetLevel(int a)
    {
        level = a;
    }
    public int GetLevel()
    {
        return level;
    }
    public bool HasSimpleLevel()
    {
        if (GetLevel() == 0)
        {
            return true;
        }
        bool e = GetLevel() == 1;
        return e;
    }
    /// <summary>
    /// Reads an optional stored count and returns 0 when no value is set.
    /// </summary>
    public int GetFirstCount()
    {
        object a = GetProperty(TypeRegistry5.Slot27);
        if (a == null)
        {
            return 0;
        }
        return (int)a;
    }
    public int GetSecondCount()
    {
        object a = GetProperty(TypeRegistry5.Slot28);
        if (a == null)
        {
            return 0;
        }
        return (int)a;
    }
    internal bool IsDirty()
    {
        return dirty;
    }
    internal void SetDirty(bool a)
    {
        dirty = a;
    }
    internal int GetWidth3()
    {
        return width;
    }
    internal void SetWidth2(int a)
    {
        width = a;
    }
    internal int GetHeight4()
    {
        return height;
    }
    internal void SetHeight2(int a)
    {
        height = a;
    }
    internal BlockValue GetOwner()
    {
        return owner;
    }
    internal void SetOwner(BlockValue a)
    {
        owner = a;
    }
    internal int GetOrder3()
    {
        return order;
    }
    internal void SetOrder2(int a)
    {
        order = a;
    }
    /// <summary>
    /// The size comes from measuring the current Children list.
    /// </summary>
    internal override System.Drawing.Size MeasureSize(bool a)
    {
        System.Collections.Generic.List<LayoutBox7> f = Children;
        System.Drawing.Size i = MeasureChildren(f, a);
        return i;
    }
}
