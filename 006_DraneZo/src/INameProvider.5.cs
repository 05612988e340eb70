/// <summary>
/// Contract with one GetName method that returns a string.
/// </summary>
interface INameProvider
{
    string GetName();
}
