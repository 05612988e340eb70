/// <summary>
/// Wraps one ComponentRecord and forwards accessors to it under other names: origin maps to the
/// record's owner, title to its label, and label to its tag. The record can be swapped with
/// SetSettings, after which every accessor and CreateEditor use the new one.
/// </summary>
internal sealed class ConfigurationWrapper
{
    private ComponentRecord settings;

    public ConfigurationWrapper()
    {
        SetSettings(new ComponentRecord());
    }

    public ConfigurationWrapper(SeparatorKind a, string b, string c)
    {
        SetSettings(new ComponentRecord(a, b, c));
    }

    public SeparatorKind GetOrigin()
    {
        return GetSettings().GetOwner();
    }

    public void SetOrigin(SeparatorKind a)
    {
        GetSettings().SetOwner(a);
    }

    public string GetTitle()
    {
        return GetSettings().GetLabel();
    }

    public void SetTitle(string a)
    {
        GetSettings().SetLabel(a);
    }

    /// <summary>
    /// Returns the record's tag, not its label; the record's label is what GetTitle returns.
    /// </summary>
    public string GetLabel()
    {
        return GetSettings().GetTag();
    }

    public void SetLabel(string a)
    {
        GetSettings().SetTag(a);
    }

    public ComponentRecord GetSettings()
    {
        return settings;
    }

    public void SetSettings(ComponentRecord a)
    {
        settings = a;
    }

    public RecordStore CreateEditor()
    {
        return new RecordStore(new SignedXmlClient(GetSettings()));
    }
}
