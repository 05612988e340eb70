/*
 * Builds a metadata text from a DocumentInfo3 and sends it through the context. brkh is called on
 * an editor over the context, the text is handed to the context data, and brki(tjo.Complete)
 * follows. The text therefore goes in between the two editor calls.
 */
using System.IO;
using System.Text;

internal sealed class PropertiesWriter : ContextHolder4
{
    public void SendDocument(DocumentInfo3 info)
    {
        ger editor = new ger(GetContext());
        editor.brkh();
        GetContextData().eusp(BuildMetadata(info));
        editor.brki(tjo.Complete);
    }
    private static string BuildMetadata(DocumentInfo3 info)
    {
        IContentWriter writer = null;
        System.Text.Encoding utf8;

        using (MemoryStream memoryStream = new MemoryStream())
        {
            // UTF-8 without a byte-order mark is used both for writing and for decoding, so the
            // returned string does not begin with a BOM character.
            var encoding = new System.Text.UTF8Encoding(false);
            utf8 = encoding;
            writer = new IContentWriter(memoryStream, utf8, false);
            writer.dmde(StringTable5.Lookup(-845083315));
            writer.dmdp(StringTable5.Lookup(-844225853), StringTable5.Lookup(-844225082));
            writer.dmdg(StringTable5.Lookup(-845085960));
            writer.dmdp(StringTable5.Lookup(-844390442), string.Empty);
            writer.dmdp(StringTable5.Lookup(-844999137), StringTable5.Lookup(-844390426));
            writer.dmdl(StringTable5.Lookup(-845085737), StringTable5.Lookup(-845115166));
            writer.dmdl(StringTable5.Lookup(-844999036), info.ejwt());
            writer.dmdl(StringTable5.Lookup(-844998847), info.ejxd());
            writer.dmdl(StringTable5.Lookup(-844390528), info.ejwr());
            writer.dmdl(StringTable5.Lookup(-844999004), info.ejwz());
            // ToShortDateString follows the current culture, so this date text changes with the
            // machine's settings.
            writer.dmdl(StringTable5.Lookup(-844390499), info.ejxn().ToShortDateString());
            writer.dmdh();
            writer.dmdf();
            // The bytes are taken only after the two closing writer calls, then decoded into a
            // string.
            return utf8.GetString(memoryStream.ToArray());
        }
    }
}
