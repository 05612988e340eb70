/// <summary>
/// Exposes a string name and an aacp owner document.
/// </summary>
internal interface INamedEntity
{
    aacp GetOwnerDocument();
    string GetName();
}
