/// <summary>
/// Exposes a MemoryStream buffer, an int index list, a loaded flag and a dirty-flag setter.
/// </summary>
internal interface IBufferState2
{
    System.IO.MemoryStream GetBuffer();
    System.Collections.Generic.List<int> GetIndices();
    bool IsLoaded();
    void SetDirty(bool p0);
}
