/// <summary>
/// Token exposing its string value, a null test, its kind and its raw bytes.
/// </summary>
internal interface IToken {
    string GetValue();
    bool IsNull();
    TokenKind GetKind();
    byte[] GetBytes();
}
