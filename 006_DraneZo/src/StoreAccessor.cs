/// <summary>
/// Abstract base whose get/set pairs read and write straight through to the CodecSettings handler
/// taken from the owning context. It holds no values of its own, so a set here is seen by anything
/// else using that settings object. The accessor names often differ from the settings members they
/// reach, so follow the mapping, not the name.
/// </summary>
internal abstract class StoreAccessor
{
    private ContextBase3 context;
    private CodecSettings settings;
    internal StoreAccessor(ContextBase3 owner)
    {
        context = owner;
        // The handler is fetched once here; a handler the context returns later is not picked up.
        settings = owner.GetHandler();
    }
    public int[] GetPrimary()
    {
        return settings.GetFirstTable();
    }
    public void SetPrimary(int[] value)
    {
        settings.SetFirstTable(value);
    }
    public int[] GetSecondary()
    {
        return settings.GetSecondTable();
    }
    public void SetSecondary(int[] value)
    {
        settings.SetSecondTable(value);
    }
    public int[] GetTertiary()
    {
        return settings.GetThirdTable();
    }
    public void SetTertiary(int[] value)
    {
        settings.SetThirdTable(value);
    }
    public int[] GetQuaternary()
    {
        return settings.GetFourthTable();
    }
    public void SetQuaternary(int[] value)
    {
        settings.SetFourthTable(value);
    }
    /// <summary>
    /// Scale uses the settings' Ratio, while GetRatio below uses Tolerance.
    /// </summary>
    public double GetScale()
    {
        return settings.GetRatio();
    }
    public void SetScale(double value)
    {
        settings.SetRatio(value);
    }
    /// <summary>
    /// Width, Height and Layer map to Depth, MinDepth and MaxDepth.
    /// </summary>
    public int GetWidth()
    {
        return settings.GetDepth();
    }
    public void SetWidth(int value)
    {
        settings.SetDepth(value);
    }
    public int GetHeight()
    {
        return settings.GetMinDepth();
    }
    public void SetHeight(int value)
    {
        settings.SetMinDepth(value);
    }
    public int GetLayer()
    {
        return settings.GetMaxDepth();
    }
    public void SetLayer(int value)
    {
        settings.SetMaxDepth(value);
    }
    /// <summary>
    /// Rank maps to Limit, while GetLimit below maps to Width.
    /// </summary>
    public int GetRank()
    {
        return settings.GetLimit();
    }
    public void SetRank(int value)
    {
        settings.SetLimit(value);
    }
    /// <summary>
    /// Pending and Queued use the fifth and sixth tables; the four earlier table pairs use the
    /// first through fourth.
    /// </summary>
    public int[] GetPending()
    {
        return settings.GetFifthTable();
    }
    public void SetPending(int[] value)
    {
        settings.SetFifthTable(value);
    }
    public int[] GetQueued()
    {
        return settings.GetSixthTable();
    }
    public void SetQueued(int[] value)
    {
        settings.SetSixthTable(value);
    }
    public bool GetEnabled()
    {
        return settings.GetEnabled();
    }
    public void SetEnabled(bool value)
    {
        settings.SetEnabled(value);
    }
    /// <summary>
    /// Index maps to Count, while Step below maps to the settings' Index.
    /// </summary>
    public int GetIndex()
    {
        return settings.GetCount();
    }
    public void SetIndex(int value)
    {
        settings.SetCount(value);
    }
    public double GetRatio()
    {
        return settings.GetTolerance();
    }
    public void SetRatio(double value)
    {
        settings.SetTolerance(value);
    }
    public int GetStep()
    {
        return settings.GetIndex();
    }
    public void SetStep(int value)
    {
        settings.SetIndex(value);
    }
    public int GetLimit()
    {
        return settings.GetWidth();
    }
    public void SetLimit(int value)
    {
        settings.SetWidth(value);
    }
    /// <summary>
    /// Cursor maps to Height.
    /// </summary>
    public int GetCursor()
    {
        return settings.GetHeight();
    }
    public void SetCursor(int value)
    {
        settings.SetHeight(value);
    }
}
