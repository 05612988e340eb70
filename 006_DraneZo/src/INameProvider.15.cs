/// <summary>
/// Single-method contract that returns a name string.
/// </summary>
interface INameProvider
{
    string GetName();
}
