/*
 * Keeps a MemoryStream shared with the ContentStreamWriter3 base and writes matching sections
 * through a PdfDocumentWriter. ResetState writes a main section and a details section, SetWidths
 * writes 256 rounded widths, and EndRender opens a stream section whose body is the buffered bytes
 * read as ASCII. Every key derives from the name given to Create, so the sections, the widths
 * entry and the stream find each other through GetOrAddEntry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class PdfPageWriter2 : ContentStreamWriter3
{
    private MemoryStream buffer;
    private string name;
    private PdfDocumentWriter writer;
    private PdfContentWriter contentWriter;
    private CallbackRegistry callbacks;

    /// <summary>
    /// The same MemoryStream goes to the base and is kept here, and EndRender reads its whole
    /// contents. Create is the only way to build an instance.
    /// </summary>
    private PdfPageWriter2(PdfDocumentWriter writer, string name, MemoryStream buffer, CallbackRegistry callbacks)
        : base(buffer, false)
    {
        this.buffer = buffer;
        this.writer = writer;
        this.name = name;
        this.callbacks = callbacks;
    }

    public static PdfPageWriter2 Create(PdfDocumentWriter writer, string name, CallbackRegistry callbacks)
    {
        PdfPageWriter2 result = new PdfPageWriter2(writer, name, new MemoryStream(), callbacks);
        return result;
    }

    private string GetResourceName()
    {
        string resourceName = name;
        return resourceName;
    }

    /// <summary>
    /// Base state is reset first. The main section points, through GetOrAddEntry, at entries keyed
    /// by name plus decoded suffixes. One of these keys names the details section opened next,
    /// which in turn points at the key that EndRender's stream uses. Each section is closed before
    /// the next one opens.
    /// </summary>
    protected internal override void ResetState()
    {
        base.ResetState();
        SectionWriter5 section = writer.OpenSection(name);
        section.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580727635)));
        section.Write(StringDecoder2.GetString(1580230355), writer.CreateName(StringDecoder2.GetString(1580665695)));
        section.Write(StringDecoder2.GetString(1580722739), writer.CreateName(GetResourceName()));
        section.Write(StringDecoder2.GetString(1580230369), 0);
        section.Write(StringDecoder2.GetString(1580230385), 255);
        section.Write(StringDecoder2.GetString(1580571784), callbacks.Register(GetFormatter(), NameTableSerializer.GetInstance()));
        section.Write(StringDecoder2.GetString(1580230278), writer.GetOrAddEntry(name + StringDecoder2.GetString(1580230278)));
        section.Write(StringDecoder2.GetString(1580230312), writer.CreateName(GetName()));
        section.Write(StringDecoder2.GetString(1580228935), writer.GetOrAddEntry(GetResourceName() + StringDecoder2.GetString(1580228935)));
        writer.Close3(section);
        SectionWriter5 details = writer.OpenSection(GetResourceName() + StringDecoder2.GetString(1580228935));
        details.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580228935)));
        details.Write(StringDecoder2.GetString(1580228962), (double)GetSource().GetSource().GetWidth());
        details.Write(StringDecoder2.GetString(1580228977), (double)GetSource().GetSource().GetHeight());
        details.Write(StringDecoder2.GetString(1580571882), writer.CreateName(GetName()));
        details.Write(StringDecoder2.GetString(1580228871), 32);
        details.Write(StringDecoder2.GetString(1580474303), GetSource().GetSource().GetFormat().GetColorSpaceName());
        details.Write(StringDecoder2.GetString(1580572431), (double)GetSource().GetSource().GetFormat().GetBitDepth());
        // Bounds become a list in left, bottom, right, top order. For example, X 0, Y 10, width
        // 100, height 50 gives 0, 10, 100, 60.
        double left, bottom, right, top;
        RectangleF bounds = GetBounds();
        left = bounds.X;
        bottom = bounds.Y;
        right = bounds.X + bounds.Width;
        top = bounds.Y + bounds.Height;
        details.WriteList(StringDecoder2.GetString(1580571861), new double[] { left, bottom, right, top });
        details.Write(StringDecoder2.GetString(1580228628), writer.GetOrAddEntry(GetResourceName() + StringDecoder2.GetString(1580228628)));
        writer.Close3(details);
    }

    /// <summary>
    /// widths needs at least 256 entries, or indexing throws. Math.Round rounds halves to even, so
    /// 2.5 becomes 2 and 3.5 becomes 4. The values go under the same name-based key that ResetState
    /// registered.
    /// </summary>
    protected internal override void SetWidths(double[] widths)
    {
        base.SetWidths(widths);
        object[] values = new object[256];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = (int)Math.Round(widths[i]);
        }
        writer.WriteOperator(name + StringDecoder2.GetString(1580230278), values);
    }

    protected internal override void BeginRender()
    {
        base.BeginRender();
    }

    /// <summary>
    /// Writes the start offset and length, then the whole buffer decoded as ASCII, so any byte
    /// above 127 becomes a question mark.
    /// </summary>
    protected internal override void EndRender()
    {
        base.EndRender();
        contentWriter = writer.OpenStream(GetResourceName() + StringDecoder2.GetString(1580228628), new string[] { StringDecoder2.GetString(1580205282), StringDecoder2.GetString(1580205302) });
        contentWriter.Write(StringDecoder2.GetString(1580229068), GetStartOffset());
        contentWriter.Write(StringDecoder2.GetString(1580228645), GetLength());
        contentWriter.Write(StringDecoder2.GetString(1580228667), 0);
        string content = Encoding.ASCII.GetString(buffer.ToArray());
        contentWriter.WriteRaw(content);
        writer.Close3(contentWriter);
    }
}
