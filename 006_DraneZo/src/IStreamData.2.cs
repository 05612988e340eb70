/// <summary>
/// Named stream content with a flag for whether data is present, an AccessToken and the raw bytes.
/// </summary>
internal interface IStreamData
{
    string Name();
    bool HasData();
    AccessToken GetToken();
    byte[] GetBytes();
}
