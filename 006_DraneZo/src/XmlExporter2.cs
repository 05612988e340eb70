/*
 * Writes a node tree as indented UTF-8 XML by visiting it. Save writes a fixed root and an inner
 * element, lets the node accept this visitor, then closes both. During that walk, EnterEos and
 * LeaveEos open and close elements, text blocks become elements with position, font and text, and
 * images are written out to their own files, with the element keeping only their path. The writer
 * and file namer are set up per Save and used by every callback.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class XmlExporter2 : NodeVisitor8
{
    /// <summary>
    /// Both fields are replaced at the start of each Save and used by the visit methods during
    /// Accept, so one instance cannot serve two saves at once.
    /// </summary>
    private ImageFileNamer fileNamer;

    private XmlTextWriter writer;

    public void SaveToFile(Node5 node, string path)
    {
        using (Stream output = File.Create(path))
        {
            // The using block closes the file only after Save has flushed the writer.
            this.Save(node, output, path);
        }
    }

    public void SaveToStream(Node5 node, Stream output)
    {
        // No path reaches the ImageFileNamer here. The writer is not closed, so the stream stays
        // open for the caller.
        this.Save(node, output, null);
    }

    private void Save(Node5 node, Stream output, string path)
    {
        this.fileNamer = new ImageFileNamer(path);
        this.writer = new XmlTextWriter(output, Encoding.UTF8);
        this.writer.Namespaces = true;
        this.writer.Formatting = Formatting.Indented;
        // true writes standalone="yes" into the XML declaration.
        this.writer.WriteStartDocument(true);
        this.writer.WriteStartElement(StringDecoder2.GetString(1580724941));
        this.writer.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580722650));
        this.writer.WriteAttributeString(StringDecoder2.GetString(1580466284), StringDecoder2.GetString(1580467876));
        // This element has the same name that EnterEos writes. The two WriteEndElement calls below
        // close it and then the root, so elements opened during Accept have to be closed by their
        // Leave callbacks first.
        this.writer.WriteStartElement(StringDecoder2.GetString(1580707625));
        this.writer.WriteAttributeString(StringDecoder2.GetString(1580706934), StringDecoder2.GetString(1580885886));
        node.Accept(this);
        this.writer.WriteEndElement();
        this.writer.WriteEndElement();
        this.writer.WriteEndDocument();
        // Flush pushes buffered output into the stream. The writer is never closed, so the
        // stream's lifetime stays with the caller.
        this.writer.Flush();
    }

    public override void EnterEos(SizedItem item)
    {
        this.writer.WriteStartElement(StringDecoder2.GetString(1580707625));
    }

    public override void LeaveEos(SizedItem item)
    {
        this.writer.WriteEndElement();
    }

    public override void LeaveRwd(StyledElement3 element)
    {
        this.writer.WriteEndElement();
    }

    public override void VisitZkg(TextBlock2 block)
    {
        this.writer.WriteStartElement(StringDecoder2.GetString(1580669769));
        this.WriteAttribute(StringDecoder2.GetString(1580719855), block.GetLocation().X);
        this.WriteAttribute(StringDecoder2.GetString(1580719866), block.GetLocation().Y);

        TextFont font = block.GetFont();
        this.WriteAttribute(StringDecoder2.GetString(1580726268), font.GetFontName());
        this.WriteAttribute(StringDecoder2.GetString(1580726158), font.GetSize());
        this.WriteAttribute(StringDecoder2.GetString(1580674877), block.GetTransform());

        // The bold and italic attributes are written only when set, so their absence means not
        // set.
        if (font.IsBold())
        {
            this.WriteAttribute(StringDecoder2.GetString(1580726202), StringDecoder2.GetString(1580697670));
        }

        if (font.IsItalic())
        {
            this.WriteAttribute(StringDecoder2.GetString(1580726174), StringDecoder2.GetString(1580697696));
        }

        // Every attribute comes before the text, because XmlTextWriter throws if an attribute is
        // written once element content has started.
        this.writer.WriteString(block.GetText());
        this.writer.WriteEndElement();
    }

    public override void VisitHk(EditableImage image)
    {
        // For formats outside these six, the method returns before writing any element, so those
        // images are left out of the XML.
        switch (image.GetFormatKind())
        {
            case ImageKind2.Bmp:
            case ImageKind2.Jpeg:
            case ImageKind2.Png:
            case ImageKind2.Gif:
            case ImageKind2.Tiff:
            case ImageKind2.Icon:
                break;
            default:
                return;
        }

        this.writer.WriteStartElement(StringDecoder2.GetString(1580688911));
        this.WriteAttribute(StringDecoder2.GetString(1580719855), image.GetLocation().X);
        this.WriteAttribute(StringDecoder2.GetString(1580719866), image.GetLocation().Y);
        this.WriteAttribute(StringDecoder2.GetString(1580724628), image.GetSize().Width);
        this.WriteAttribute(StringDecoder2.GetString(1580725828), image.GetSize().Height);

        // The image bytes go to a separate file named by fileNamer. The element records only the
        // ResolvePath result, so the XML refers to the image and does not embed it.
        string fileName = this.fileNamer.NextFileName(image.GetFormatKind());
        using (Stream output = File.Create(fileName))
        {
            output.Write(image.GetBytes(), 0, image.GetBytes().Length);
        }

        this.WriteAttribute(StringDecoder2.GetString(1580336679), this.fileNamer.ResolvePath(fileName));
        this.writer.WriteEndElement();
    }

    private void WriteAttribute(string name, float value)
    {
        this.writer.WriteAttributeString(name, FormatNumber(value));
    }

    private void WriteAttribute(string name, ColorValue9 value)
    {
        this.writer.WriteAttributeString(name, FormatColor(value));
    }

    private void WriteAttribute(string name, string value)
    {
        this.writer.WriteAttributeString(name, value);
    }

    private static string FormatNumber(float value)
    {
        // Invariant culture makes the decimal separator '.', so 2.5 never comes out as "2,5" on a
        // machine set to a comma culture.
        return value.ToString(StringDecoder2.GetString(1580697731), CultureInfo.InvariantCulture);
    }

    private static string FormatColor(ColorValue9 color)
    {
        // Only the red, green and blue components are passed to the decoded format string.
        return string.Format(StringDecoder2.GetString(1580885795), color.GetRed(), color.GetGreen(), color.GetBlue());
    }
}
