/// <summary>
/// Single-method contract that returns a name string.
/// </summary>
internal interface INameProvider3
{
    string GetName();
}
