/*
 * Parses a MIME-style part from raw bytes and keeps its "mcid" header field as the charset.
 * GetText then decodes the content bytes with the encoding that charset selects.
 */
using System;
using System.Text;

internal sealed class ArchiveEntry2 : MimePartParser
{
    internal ArchiveEntry2(byte[] data)
        : base(data)
    {
        ReadHeaderField("mcid", ref charset);
    }

    internal string GetText()
    {
        System.Text.Encoding encoding;
        if (charset.ToLower().Equals("utf16"))
        {
            encoding = System.Text.CodePagesEncodingProvider.Instance.GetEncoding(1252);
        }
        else
        {
            encoding = System.Text.Encoding.GetEncoding(charset);
        }
        return encoding.GetString(content);
    }
}
