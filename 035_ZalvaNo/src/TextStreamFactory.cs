/*
 * Wraps the UTF-8 bytes of a resolved string in a new readable MemoryStream.
 */
using System.IO;
using System.Text;

internal sealed class TextStreamFactory
{
    internal static Stream GetTextStream()
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(StringResolver.GetString(97331201)));
    }
}
