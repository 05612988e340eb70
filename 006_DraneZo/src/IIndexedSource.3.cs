/// <summary>
/// Int sequence with GetSize for the count and GetValueAt for reading by index.
/// </summary>
internal interface IIndexedSource
{
    int GetSize();
    int GetValueAt(int index);
}
