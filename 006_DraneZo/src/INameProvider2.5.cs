/// <summary>
/// Single-method contract returning a name string.
/// </summary>
internal interface INameProvider2
{
    string GetName();
}
