/// <summary>
/// Position-based buffer contract for seeking, skipping, truncating, rewinding and reading the next
/// value as an int, with content returned as a string.
/// </summary>
internal interface IBuffer2
{
    void Reset();
    int Seek(int position);
    int GetCount();
    int GetCapacity();
    void Skip(int count);
    void Skip();
    void Truncate(int length);
    void Rewind(int count);
    int ReadNext();
    string GetContent();
}
