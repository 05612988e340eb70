/// <summary>
/// Returns a single ITreeNode or a list of values, and reports whether any values exist.
/// </summary>
internal interface IItemCollection2 {
    ITreeNode SingleValue();
    System.Collections.Generic.List<ITreeNode> Values();
    bool HasValues();
}
