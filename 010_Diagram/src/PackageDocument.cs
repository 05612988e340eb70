/*
 * Loads parts from an XML stream into this collection and writes them back as XML. ReadParts scans
 * for a named element, skipping any other element name, and ReadPart turns each match into an
 * ImagePart with a name, a content type and a data stream. That stream is filled from element text
 * written through a StreamWriter or from base64 text, depending on the child element's name. Load
 * calls sby only after every part has been added. Save writes each part either as raw stream data
 * through WriteStream or, for hps values ending in a certain suffix, as the stream's text written
 * into an XML comment after regex matches are removed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Package made of parts that are read from and saved to XML.
/// </summary>
internal sealed class PackageDocument : BaseCollection
{
    public PackageDocument()
    {
    }

    public PackageDocument(string path)
    {
        // The file is opened read-only and closed in the finally block even if Load throws.
        Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
        try
        {
            this.Load(stream);
        }
        finally
        {
            stream.Dispose();
        }
    }

    public PackageDocument(Stream stream)
    {
        // The stream is not disposed here; the caller keeps ownership.
        this.Load(stream);
    }

    private void Load(Stream stream)
    {
        ReadParts(stream);
        this.sby();
    }

    private void ReadParts(Stream stream)
    {
        var reader = new XmlRecordReader(stream);
        while (reader.FindElement(StringTable.GetString2(-231351654)))
        {
            if (reader.CurrentElementName() != StringTable.GetString2(-231351673))
            {
                // Elements with another name are skipped so the scan continues after them.
                reader.SkipElement();
            }
            else
            {
                ImagePart part = ReadPart(reader);
                this.sbz().wcy(part);
            }
        }
    }

    private static ImagePart ReadPart(XmlRecordReader reader)
    {
        string name = reader.GetAttribute(StringTable.GetString2(-231423706), string.Empty);
        string contentType = reader.GetAttribute(StringTable.GetString2(-231351960), string.Empty);
        reader.GetAttribute(StringTable.GetString2(-231351942), StringTable.GetString2(-231351996));
        var part = new ImagePart(name, contentType);
        reader.FindElement(StringTable.GetString2(-231351673));
        string elementName = reader.CurrentElementName();
        // If the child element matches neither name, the part keeps an empty stream.
        if (elementName == StringTable.GetString2(-231351976))
        {
            var writer = new StreamWriter(part.hpu());
            reader.FindElement(StringTable.GetString2(-231351976));
            writer.Write(reader.ReadStringAndAdvance());
            // Flush pushes the buffered text into the part stream. Disposing the StreamWriter
            // would close that stream, so it is only flushed.
            writer.Flush();
        }
        else if (elementName == StringTable.GetString2(-231352018))
        {
            string data = reader.ReadText();
            byte[] bytes = Convert.FromBase64String(data);
            part.hpu().Write(bytes, 0, bytes.Length);
        }
        // Rewinding lets later readers of the part start at byte 0.
        part.hpu().Position = 0L;
        return part;
    }

    public override void Save(Stream stream)
    {
        var writer = new XmlDocumentWriter(stream, true);
        writer.GetWriter().iyf(true);
        writer.GetWriter().iyh(StringTable.GetString2(-231352001), StringTable.GetString2(-231352059));
        writer.WriteString(StringTable.GetString2(-231351830));
        writer.WriteNamedAttribute(StringTable.GetString2(-231351820), StringTable.GetString2(-231351868));
        string text;
        foreach (ImagePart part in this.sbz())
        {
            // Reading a part leaves its position at the end, so it is rewound before writing.
            part.hpu().Position = 0L;
            writer.WriteString(StringTable.GetString2(-231351922));
            writer.WriteNamedAttribute(StringTable.GetString2(-231351907), part.hpr());
            writer.WriteNamedAttribute(StringTable.GetString2(-231352212), part.hps());
            if (!part.hps().EndsWith(StringTable.GetString2(-231414481)))
            {
                writer.WriteNamedAttribute(StringTable.GetString2(-231352198), StringTable.GetString2(-231351996));
                writer.WriteString(StringTable.GetString2(-231352256));
                writer.WriteStream(part.hpu());
                writer.EndElement();
            }
            else
            {
                // ReadToEnd moves the part stream to its end; the rewind above resets it on the
                // next Save.
                var reader = new StreamReader(part.hpu());
                text = reader.ReadToEnd();
                var regex = new Regex(StringTable.GetString2(-231352275));
                // Every regex match is removed before the text becomes a comment.
                text = regex.Replace(text, string.Empty);
                writer.WriteString(StringTable.GetString2(-231352260));
                writer.WriteComment(text);
                writer.EndElement();
            }
            // Closes the part element opened above; the EndElement calls inside each branch close
            // only the inner element.
            writer.EndElement();
        }
        writer.CloseDocument();
    }
}
