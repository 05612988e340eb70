/// <summary>
/// Minimal contract that returns a string name.
/// </summary>
interface IIdentifierSource
{
    string GetName();
}
