/// <summary>
/// Page layout settings of a document, kept as shared snapshots that are replaced on change.
/// </summary>
internal sealed class DocumentSettings : DocumentBase, IBufferConfig, IRenderTarget, IChainEnumerator, IStateful, System.IDisposable
{
    /// <summary>
    /// Current snapshot holder. It starts as the shared default, and each setter that makes a real
    /// change assigns a new holder here.
    /// </summary>
    private ValueHolder<SettingsData> settings;
    private static readonly ValueHolder<SettingsData> DefaultSettings;
    /// <summary>
    /// Only GetDirty and SetDirty read or write this flag. None of the setters here touch it, so
    /// callers must set it themselves.
    /// </summary>
    private bool dirty;

    public DocumentSettings(ContextBase context) : base(context)
    {
        // A new instance shares the one default holder until its first setter call with a
        // different value.
        settings = DefaultSettings;
    }

    static DocumentSettings()
    {
        // Runs once for the type before first use. The default starts from default SettingsData,
        // with page height and margin set to 1 and other values left as they are.
        SettingsFactory factory = SettingsFactory.GetInstance();
        SettingsData data = default(SettingsData);
        data.SetPageHeight(1);
        data.SetPageMargin(1);
        DefaultSettings = factory.Create(data);
    }

    public override bool CanMerge()
    {
        return true;
    }

    public int GetPageWidth()
    {
        return settings.GetValue().GetPageWidth();
    }

    public void SetPageWidth(int value)
    {
        SettingsData data = settings.GetValue();
        // An equal value returns early, so no holder is created and the field keeps pointing at
        // whatever it held before.
        if (data.GetPageWidth() == value)
        {
            return;
        }
        data.SetPageWidth(value);
        // The changed data goes to the factory singleton for a new holder, which replaces the
        // field. Every setter below follows the same pattern: read, compare, update, replace.
        settings = SettingsFactory.GetInstance().Create(data);
    }

    public int GetPageHeight()
    {
        return settings.GetValue().GetPageHeight();
    }

    public void SetPageHeight(int value)
    {
        SettingsData data = settings.GetValue();
        if (data.GetPageHeight() == value)
        {
            return;
        }
        data.SetPageHeight(value);
        settings = SettingsFactory.GetInstance().Create(data);
    }

    public int GetPageMargin()
    {
        return settings.GetValue().GetPageMargin();
    }

    public void SetPageMargin(int value)
    {
        SettingsData data = settings.GetValue();
        if (data.GetPageMargin() == value)
        {
            return;
        }
        data.SetPageMargin(value);
        settings = SettingsFactory.GetInstance().Create(data);
    }

    internal ItemNode LoadTheme()
    {
        return settings.GetValue().GetTheme();
    }

    internal void ApplyTheme(ItemNode theme)
    {
        SettingsData data = settings.GetValue();
        // The comparison uses == on ItemNode, which is reference equality unless that type
        // overloads the operator.
        if (data.GetTheme() == theme)
        {
            return;
        }
        data.SetTheme(theme);
        settings = SettingsFactory.GetInstance().Create(data);
    }

    public bool GetDirty()
    {
        return dirty;
    }

    public void SetDirty(bool value)
    {
        dirty = value;
    }

    public ItemNode GetBackground()
    {
        return settings.GetValue().GetBackground();
    }

    public void SetBackground(ItemNode value)
    {
        SettingsData data = settings.GetValue();
        if (data.GetBackground() == value)
        {
            return;
        }
        data.SetBackground(value);
        settings = SettingsFactory.GetInstance().Create(data);
    }

    public ItemNode GetForeground()
    {
        return settings.GetValue().GetForeground();
    }

    public void SetForeground(ItemNode value)
    {
        SettingsData data = settings.GetValue();
        if (data.GetForeground() == value)
        {
            return;
        }
        data.SetForeground(value);
        settings = SettingsFactory.GetInstance().Create(data);
    }

    public override DocumentKind GetStorageKind()
    {
        return DocumentKind.Settings;
    }
}
