/*
 * Writes the five ByteSequence values as single bytes, then runs the base entry write. Its
 * OnBeforeWrite override adds two named string pairs to the writer.
 */
using System.Text;

internal sealed class ByteSequenceWriter : EntryWriter
{
    internal static readonly int[] ByteSequence = { 5, 10, 11, 12, 13 };

    public override void Write(ContentWriter3 a)
    {
        // Each int is narrowed to a byte, and all listed values fit.
        foreach (int item in ByteSequence)
            this.WriteByte((byte)item);

        base.Write(a);
    }

    internal override void OnBeforeWrite(ContentWriter3 a)
    {
        a.WriteNamedString(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290762));
        a.WriteNamedString(StringDecoder2.GetString(1580290225), StringDecoder2.GetString(1580717390));
    }
}
