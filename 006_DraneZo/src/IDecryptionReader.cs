/// <summary>
/// Two TryDecrypt overloads, identical except that the second takes a jts context. Both return
/// success and output a fragment, a font and a string.
/// </summary>
internal interface IDecryptionReader
{
    bool TryDecrypt(string text, IMultiStyleMap styles, ozu options, bool first, bool second, out ITextFragment fragment, out IFontDescriptor3 font, out string result);
    bool TryDecrypt(string text, IMultiStyleMap styles, ozu options, bool first, bool second, jts context, out ITextFragment fragment, out IFontDescriptor3 font, out string result);
}
