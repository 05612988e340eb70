/// <summary>
/// Single-method contract that returns a name as a string.
/// </summary>
internal interface INameProvider2
{
    string GetName();
}
