/*
 * Builds one header line and writes it as UTF-8 bytes. The line is a fixed prefix, then version
 * parts 2 and 0 separated by ';', a second fixed string, and the application version, ending in
 * '\n'.
 */
using System.IO;

internal sealed class HeaderWriter
{
    internal HeaderWriter()
    {
    }

    internal void WriteHeader(BinaryPropertyWriter writer)
    {
        StringWriter stringWriter = new StringWriter();
        stringWriter.Write(StringTable.GetString(-301245003));
        stringWriter.Write(NumberFormatter.FormatVersionPart(2));
        stringWriter.Write(';');
        stringWriter.Write(NumberFormatter.FormatVersionPart(0));
        stringWriter.Write(StringTable.GetString(-301245030));
        stringWriter.Write(ApplicationInfo.GetVersion());
        stringWriter.Write('\n');
        writer.WriteBytes(System.Text.Encoding.UTF8.GetBytes(stringWriter.ToString()));
    }
}
