/*
 * Writes the title as one record, made of a 4-byte integer 1, the UTF-16 title bytes and two zero
 * bytes, then flushes the writer.
 */
using System.Text;

internal sealed class NameRecordWriter
{
    private string title;
    private RecordWriter2 output;

    public NameRecordWriter(string title, RecordWriter2 output)
    {
        this.title = title;
        this.output = output;
    }

    internal void WriteTo()
    {
        byte[] temp = Encoding.Unicode.GetBytes(title);
        // The 6 extra bytes are 4 for the leading integer and 2 left zero after the text, so "AB"
        // makes a 10-byte record.
        byte[] result = new byte[temp.Length + 6];
        System.Array.Copy(System.BitConverter.GetBytes(1), 0, result, 0, 4);
        System.Array.Copy(temp, 0, result, 4, temp.Length);
        output.Write(result, 0, result.Length);
        output.Flush();
    }
}
