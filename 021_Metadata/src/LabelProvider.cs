using GalnoRas.Metadata.Formats.Audio;

/// <summary>
///  Provides a label.
/// </summary>
internal sealed class LabelProvider : TreeNode3, ILabelProvider
{
    public string GetLabel()
    {
        // Every instance returns the same string-table entry.
        return StringTable.GetTagName(-510361631);
    }
}
