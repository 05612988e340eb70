/// <summary>
/// Exposes a single string name through GetName.
/// </summary>
internal interface IIdentified
{
    string GetName();
}
