/// <summary>
/// Exposes an integer code and a message string through two getters.
/// </summary>
internal interface ICodedMessage
{
    int GetCode();
    string GetMessage();
}
