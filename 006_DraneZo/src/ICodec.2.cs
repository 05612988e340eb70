/// <summary>
/// Decodes one CssValue2 into another and exposes a ushort handle.
/// </summary>
internal interface ICodec {
CssValue2 Decode(CssValue2 p0);
ushort GetHandle();
}
