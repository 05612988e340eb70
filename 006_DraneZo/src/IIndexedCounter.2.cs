/// <summary>
/// Get and set pairs for an int position and an int length.
/// </summary>
internal interface IIndexedCounter
{
    int GetPosition();
    void SetPosition(int position);
    int GetLength();
    void SetLength(int length);
}
