using System.Text;

internal sealed class EncodedText : EncodedDocumentBase
{
    internal EncodedText(byte[] data) : base(data)
    {
        ReadValue(StringTable.GetString(-1036690127), ref encodingName);
    }

    internal string DecodeText()
    {
        Encoding encoding;
        // The name is lowercased before comparing. One name maps to code page 1252 through
        // CodePagesEncodingProvider, without registering the provider globally.
        if (encodingName.ToLower().Equals(StringTable.GetString(-1036784376)))
            encoding = CodePagesEncodingProvider.Instance.GetEncoding(1252);
        else
            encoding = Encoding.GetEncoding(encodingName);
        // Other names go through Encoding.GetEncoding, which throws for names it does not know.
        return encoding.GetString(content);
    }
}
