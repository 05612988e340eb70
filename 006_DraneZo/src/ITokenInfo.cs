/// <summary>
/// Token with a byte code, name, text, value, raw value and kind.
/// </summary>
internal interface ITokenInfo
{
    byte Code();
    string Name();
    string Text();
    object Value();
    object RawValue();
    yyv Kind();
}
