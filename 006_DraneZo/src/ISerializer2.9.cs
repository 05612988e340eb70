/// <summary>
/// Writes a named token value with a boolean flag.
/// </summary>
internal interface ISerializer2
{
    void Write(string name, ITokenValue value, bool flag);
}
