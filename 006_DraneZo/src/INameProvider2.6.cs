/// <summary>
/// Exposes a single string name through GetName.
/// </summary>
internal interface INameProvider2
{
    string GetName();
}
