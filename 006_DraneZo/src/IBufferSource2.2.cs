/// <summary>
/// Exposes a sil source together with an integer length that can be both read and set.
/// </summary>
internal interface IBufferSource2
{
    sil GetSource();
    int GetLength();
    void SetLength(int length);
}
