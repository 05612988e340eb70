/// <summary>
/// Indexed collection of text sources, found by position or by name, with a flag setter.
/// </summary>
internal interface IIndexedSource
{
    void SetFlag(bool value);
    int GetCount();
    ITextSource2 this[int index] { get; }
    ITextSource2 FindItem(string name);
}
