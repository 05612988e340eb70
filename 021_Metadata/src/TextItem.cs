using System;
using System.Text;

/// <summary>
/// Represents a binary record that holds a UTF-8 text.
/// </summary>
internal sealed class TextItem : SizedBinaryRecord
{
    /// <summary>
    /// Defines the type identifier of the record.
    /// </summary>
    public static readonly Guid TypeGuid = new Guid(StringTable.GetTagName(-510352334));

    private string text;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextItem"/> class.
    /// </summary>
    /// <param name="text">The text of the record.</param>
    public TextItem(string text) : base(TypeGuid, 0ul)
    {
        SetText(text);
        // The length is set after the text, so it reflects the UTF-8 byte count of the text just
        // assigned.
        this.SetInitialLength();
    }

    /// <summary>
    /// Gets the type identifier of the record.
    /// </summary>
    public override Guid TypeId
    {
        get
        {
            return TypeGuid;
        }
    }

    /// <summary>
    /// Gets the text of the record.
    /// </summary>
    public string GetText()
    {
        return this.text;
    }

    private void SetText(string value)
    {
        this.text = value;
    }

    /// <summary>
    /// Reads the record body.
    /// </summary>
    protected override void ReadBody(BinaryStreamReader reader)
    {
        // The stored length counts 24 bytes ahead of the body, and the body is the remainder; for
        // example, a length of 29 leaves 5 bytes of text.
        byte[] bytes = reader.ReadBytes(GetLength() - 24ul);
        SetText(Encoding.UTF8.GetString(bytes));
    }

    /// <summary>
    /// Computes the length of the record body.
    /// </summary>
    protected override ulong ComputeLength()
    {
        // This is a byte count, not a character count; for example, "héllo" has 5 characters but 6
        // UTF-8 bytes.
        return (ulong)Encoding.UTF8.GetByteCount(GetText());
    }

    /// <summary>
    /// Writes the record body.
    /// </summary>
    protected override void WriteBody(BinaryStreamReader writer)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(GetText());
        writer.WriteBytes(bytes);
    }
}
