/// <summary>
/// Source of file data that gives its path, a validity flag and descriptive info.
/// </summary>
internal interface IFileSource
{
    string GetPath();
    bool GetIsValid();
    gjd GetInfo();
    byte[] GetData();
}
