internal sealed partial class LabelValue : StepChainTransform
{
    private string text;

    public LabelValue(string className)
        : base()
    {
        text = className;
    }

    /// <summary>
    /// The transform is looked up through CodeTable2.ankv from the current text, and valueContext
    /// is not used.
    /// </summary>
    protected override ColorValue9 CreateTransform(DataSource valueContext)
    {
        return CodeTable2.ankv(GetText());
    }

    public override IPathSegments Duplicate()
    {
        // The copy gets this text and this object's steps.
        LabelValue obj = new LabelValue();
        obj.SetText(GetText());
        CopyStepsTo(obj);
        return obj;
    }

    public string GetText()
    {
        // A null text, whether from the constructor or SetText, is stored as string.Empty on first
        // read, so callers never get null.
        if (text == null)
        {
            text = string.Empty;
        }

        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
}
