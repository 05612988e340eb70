/// <summary>
/// Exposes one string name through a single getter, GetName.
/// </summary>
internal interface INamedItem2
{
    string GetName();
}
