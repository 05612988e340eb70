/// <summary>
/// Adds an IsActive query to a type that is both an IStyleSheet and an IXmlNodeHandler.
/// </summary>
internal interface IActivatable2 : IStyleSheet, IXmlNodeHandler
{
    bool IsActive();
}
