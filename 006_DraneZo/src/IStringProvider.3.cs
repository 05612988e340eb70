/// <summary>
/// Single-method contract returning a string.
/// </summary>
internal interface IStringProvider
{
    string GetString();
}
