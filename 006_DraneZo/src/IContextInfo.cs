/// <summary>
/// Pairs an integer code with a message string.
/// </summary>
internal interface IContextInfo
{
    int GetCode();
    string GetMessage();
}
