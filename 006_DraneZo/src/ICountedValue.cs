/// <summary>
/// Reports a count and returns an int for a given index.
/// </summary>
internal interface ICountedValue
{
    int GetCount();

    int GetItemAt(int p0);
}
