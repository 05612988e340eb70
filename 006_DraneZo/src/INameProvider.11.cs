/// <summary>
/// Contract with one method returning a name string.
/// </summary>
internal interface INameProvider
{
    string GetName();
}
