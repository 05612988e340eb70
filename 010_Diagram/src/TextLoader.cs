/*
 * Copies a theme's named export into an XML writer as raw markup. The stream comes from the
 * theme's override part when one exists, and nothing is written if that part lacks the name.
 * Otherwise it comes from an embedded resource. The content is buffered, read once as text and
 * parsed once into root; the text is then written with invalid-character escaping on.
 */
using System.Drawing.Drawing2D;
using System.IO;

sealed class TextLoader
{
    private ThemeModel theme;
    private ContainerNode root;
    
    internal TextLoader(ThemeModel model)
    {
        theme = model;
    }
    internal void LoadText(XmlStreamWriter writer)
    {
        System.IO.Stream stream;
        System.IO.StreamReader reader;
        string text;
        DocumentPart part = theme.ThemeOverrides();
        // Without an export name there is nothing to load, so the method returns before opening
        // any stream.
        if (theme.exportName == null)
        {
            return;
        }
        if (part != null)
        {
            ContentSource source = part.few(theme.exportName);
            if (source == null)
            {
                return;
            }
            stream = part.fee(source);
        }
        else
        {
            stream = PlatformUtil.OpenEmbeddedResource(theme.exportName);
        }
        // The stream is copied to a buffer so that the reader and LoadStream each read it from
        // the start.
        reader = null;
        try
        {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            reader = new System.IO.StreamReader(buffer);
            text = reader.ReadToEnd();
            buffer.Position = 0;
            root = ObjectHelper.LoadStream(buffer);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
            // The source stream is closed even if copying, reading or parsing throws; in that case
            // nothing reaches the writer.
            stream.Close();
        }
        writer.SetEscapeInvalidChars(true);
        writer.WriteRawMarkup(text);
        writer.Flush();
    }
}
