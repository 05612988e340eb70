/// <summary>
/// Supplies a name string.
/// </summary>
interface INameProvider
{
    string GetName();
}
