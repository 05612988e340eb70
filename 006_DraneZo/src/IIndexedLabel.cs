/// <summary>
/// Contract pairing an integer index with a string label for one item.
/// </summary>
internal interface IIndexedLabel {
    int GetIndex();
    string GetLabel();
}
