/// <summary>
/// Declares try-pattern decoding of a byte array into a text style, optionally with a password.
/// </summary>
interface IBlobDecoder {
    bool TryDecode(byte[] data, out ITextStyle style);

    bool TryDecode(byte[] data, string password, out ITextStyle style);

    bool TryParse(byte[] data, out ITextStyle style);
}
