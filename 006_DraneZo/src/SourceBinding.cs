/// <summary>
/// Binds a renderer source to an optional label.
/// </summary>
internal sealed partial class SourceBinding
{
    /// <summary>
    /// The label
    /// </summary>
    private string label = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="SourceBinding" /> class.
    /// </summary>
    /// <param name="link">The link.</param>
    /// <param name="name">The name.</param>
    public SourceBinding(ElementRenderer2 link, string name = null)
    {
        // The source is kept as given and may be null. The label defaults to null when no name is
        // passed.
        this.SetSource(link);
        this.SetLabel(name);
    }

    /// <summary>
    /// Gets the source.
    /// </summary>
    /// <returns>ElementRenderer2.</returns>
    internal ElementRenderer2 GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Sets the source.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetSource(ElementRenderer2 value)
    {
        this.source = value;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    /// <returns>System.String.</returns>
    internal string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetLabel(string value)
    {
        this.label = value;
    }
}
