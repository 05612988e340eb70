/// <summary>
/// Single-method contract that returns a name string.
/// </summary>
internal interface INameProvider
{
    string GetName();
}
