using Newtonsoft.Json;

/// <summary>
/// Pairs an export mode with a label.
/// </summary>
internal sealed partial class LabeledContent
{
    private LabeledContent.ExportMode mode;
    /// <summary>
    /// The label starts from a decoded string rather than null, so GetLabel returns that default
    /// until SetLabel is called.
    /// </summary>
    private string label = StringDecoder2.GetString(1580717323);

    public LabeledContent() : base()
    {
    }

    /// <summary>
    /// Gets the export mode.
    /// </summary>
    public LabeledContent.ExportMode GetContent()
    {
        return mode;
    }

    /// <summary>
    /// Sets the export mode.
    /// </summary>
    public void SetContent(LabeledContent.ExportMode a)
    {
        // Stored without validation; any ExportMode value is accepted.
        mode = a;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    public string GetLabel()
    {
        return label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    public void SetLabel(string a)
    {
        label = a;
    }
}
