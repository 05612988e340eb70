/// <summary>
/// Reports four boolean states plus a tag object, a string key and a Stream.
/// </summary>
internal interface IFlagSource
{
    bool IsOpen();

    bool IsClosed();

    bool IsSelected();

    bool IsLocked();

    object GetTag();

    string GetKey();

    System.IO.Stream GetStream();
}
