/*
 * Loads a set of embedded fonts from a stream of tagged FONT records and writes them back out as a
 * FONTSMAP document. Each record gives an original font name and a substitute name. The font data
 * comes either as text in a FILE part or as base64 in a BINARYDATA part, and ReadFont copies it
 * into the font's own stream and rewinds that stream. WriteTo chooses the part kind for each font
 * from whether its original name ends in XPSFONT.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Represents the map of the embedded fonts.
/// </summary>
internal sealed class PackageDocument : rhe
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PackageDocument"/> class.
    /// </summary>
    /// <param name="fileName">Name of the font map file to open.</param>
    public PackageDocument(string fileName)
    {
      // The file stream is closed as soon as loading ends, which works because ReadFont copies
      // every font's content into that font's own stream.
      using (Stream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
        {
            Load(fs);
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PackageDocument"/> class form archive <see cref="Stream"/>.
    /// </summary>
    /// <param name="stream">Source for <see cref="Stream"/>.</param>
    public PackageDocument(Stream stream)
    {
        this.Load(stream);
    }

    private void Load(Stream stream)
    {
        // ehsa is called only after every font has been added through enal.
        ReadFonts(stream);
        ehsa();
    }

    private void ReadFonts(Stream stream)
    {
        var reader = new fqv(stream);
        while (reader.biht("FONT"))
        {
            // Any tag other than FONT is passed to bihv, and the loop then looks for the next
            // FONT.
            if (reader.biik() != "FONT")
            {
                reader.bihv();
                continue;
            }

            edm font = ReadFont(reader);
            this.ehsc().enal(font);
        }
    }

    private static edm ReadFont(fqv reader)
    {
        // Both attributes fall back to an empty string when absent, so a font can be created with
        // empty names.
        var fontName = reader.bihx("ORIGINALFONTNAME", string.Empty);
        var fontSubstName = reader.bihx("FONTSUBST", string.Empty);
        reader.bihx("ORIGINALFONTNAME", "yes");
        edm font = new edm(fontName, fontSubstName);
        var fontStream = font.bbgo();

        reader.biht("FONT");
        switch (reader.biik())
        {
            case "FILE":
                // The writer is flushed but not disposed, because disposing a StreamWriter also
                // closes fontStream, which the font keeps using.
                var sw = new StreamWriter(fontStream);
                reader.biht("FILE");
                sw.Write(reader.biii());
                sw.Flush();
                break;
            case "BINARYDATA":
                var buffer = Convert.FromBase64String(reader.biif());
                fontStream.Write(buffer, 0, buffer.Length);
                break;
        }

        // Rewinding lets whoever reads the font stream next start at its first byte.
        fontStream.Position = 0;
        return font;
    }

    public override void WriteTo(Stream outputStream)
    {
        var writer = new ytf(outputStream, true);
        writer.gdxi().WriteStartDocument(true);
        writer.gdxl("FONTSMAP");
        writer.gdxt("xmlns:foo", "FOO");
        foreach (edm font in ehsc())
        {
            // Rewound before each write, because any earlier read leaves the position at the end
            // of the data.
            font.bbgo().Position = 0;
            writer.gdxl("FONT");
            writer.gdxt("FONTSUBST", font.bbgk());
            writer.gdxt("ORIGINALFONTNAME", font.bbgm());
            if (!font.bbgm().EndsWith("XPSFONT"))
            {
                writer.gdxt("BINARYDATA", "yes");
                writer.gdxl("BINARYDATA");
                writer.gdxu(font.bbgo());
                writer.gdxm();
            }
            else
            {
                string fntTemp = new StreamReader(font.bbgo()).ReadToEnd();
                // Removes every occurrence of "obj 0 obj" together with at most one whitespace
                // character that follows it.
                Regex rx = new Regex(@"obj 0 obj\s{0,1}");
                fntTemp = rx.Replace(fntTemp, string.Empty);

                writer.gdxl("FILE");
                writer.gdxo(fntTemp);
                writer.gdxm();
            }

            // Closes FONT. The gdxm calls pair one to one with the gdxl calls, with the inner pair
            // belonging to BINARYDATA or FILE.
            writer.gdxm();
        }
        writer.gdxk();
    }
}
