/*
 * Builds a multi-line text summary of a FontDefinition: its name and type, then the name,
 * extension and stream source kind of each candidate file, or a fixed note when there are none.
 */
using Aspose.Font.Sources;
using System.Text;

internal sealed class FontDescriber
{
    public static string DescribeFontDefinition(FontDefinition fontDefinition)
    {
        StringBuilder text = new StringBuilder();
        text.AppendFormat("FontName: '{0}'\n", fontDefinition.FontName);
        text.AppendFormat("FontType: '{0}'\n", fontDefinition.FontType);
        if (fontDefinition.FileDefinitions != null && fontDefinition.FileDefinitions.Length > 0)
        {
            text.AppendFormat("Candidate file names:\n");
            foreach (FontFileDefinition def in fontDefinition.FileDefinitions)
            {
                text.AppendFormat("\tfile: '{0}'\n", def.FileName);
                text.AppendFormat("\textension: '{0}'\n", def.FileExtension);
                // Any stream source other than FileSystemStreamSource is reported as
                // ResourceStreamSource, whatever its actual type.
                text.AppendFormat("\tstreamSource: '{0}'\n", def.StreamSource is FileSystemStreamSource ? "FileSystemStreamSource" : "ResourceStreamSource");
            }
        }
        else
        {
            // Unlike the other entries, this text has no trailing newline.
            text.AppendFormat("No file definitions");
        }

        return text.ToString();
    }
}
