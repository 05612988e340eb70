/// <summary>
/// Default sizes and label parts.
/// </summary>
internal sealed class DefaultSettings2
{
    public TreeNode9 Owner;
    /// <summary>
    /// The label parts start as empty strings rather than null.
    /// </summary>
    public string LabelPrefix = string.Empty;
    public string LabelSuffix = string.Empty;
    public string LabelSeparator = string.Empty;

    public DefaultSettings2()
    {
    }

    /// <summary>
    /// These defaults are static and mutable, so a change affects every user of them.
    /// </summary>
    public static float DefaultWidth = 500f;
    public static float DefaultHeight = 500f;
}
