/// <summary>
/// Named resource that reports validity, jah info and its raw bytes.
/// </summary>
internal interface IResourceEntry
{
    string GetName();
    bool IsValid();
    jah GetInfo();
    byte[] GetBytes();
}
