/// <summary>
/// Declares reading and writing a single int index.
/// </summary>
internal interface IIndexHolder {
    int GetIndex();

    void SetIndex(int index);
}
