/// <summary>
/// Tracks a MemoryStream, a list of int ids and a closed flag.
/// </summary>
internal interface IStreamState {
    System.IO.MemoryStream GetStream();
    System.Collections.Generic.List<int> GetIds();
    bool IsClosed();
    void SetClosed(bool closed);
}
