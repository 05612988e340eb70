/// <summary>
/// Writes a kind, name, value, two objects and options, and returns token info.
/// </summary>
internal interface IWriter2
{
    ITokenInfo Write(byte kind, string name, string value, object first, object second, yyv options);
}
