/// <summary>
/// Single-method contract that returns a name string.
/// </summary>
interface INameProvider3
{
    string GetName();
}
