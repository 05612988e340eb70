/// <summary>
/// Contract that receives and handles a single string value.
/// </summary>
internal interface IStringHandler
{
    void Handle(string value);
}
