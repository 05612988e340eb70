/// <summary>
/// Creates an IAsyncRenderer identified by a string name.
/// </summary>
internal interface IFontProvider
{
    IAsyncRenderer Create(string name);
}
