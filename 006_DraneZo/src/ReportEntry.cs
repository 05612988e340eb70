using System;

/// <summary>
/// Report entry that writes its fields to a table stream.
/// </summary>
internal sealed class ReportEntry : ItemBase
{
    private string owner;
    private string status;
    private string code;
    private string notes;
    private string remarks;
    private string summary;
    private string reference;
    private string region;
    /// <summary>
    /// DateTime.MinValue marks a timestamp that was never set.
    /// </summary>
    private DateTime timestamp = DateTime.MinValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportEntry"></see> class.
    /// </summary>
    /// <param name="context">The render context.</param>
    public ReportEntry(RenderContext4 context)
        : base(context)
    {
    }

    internal string GetOwner()
    {
        return owner;
    }

    internal void SetOwner(string value)
    {
        owner = value;
    }

    internal string GetStatus()
    {
        return status;
    }

    internal void SetStatus(string value)
    {
        status = value;
    }

    internal string GetCode()
    {
        return code;
    }

    internal void SetCode(string value)
    {
        code = value;
    }

    internal string GetNotes()
    {
        return notes;
    }

    internal void SetNotes(string value)
    {
        notes = value;
    }

    internal string GetRemarks()
    {
        return remarks;
    }

    internal void SetRemarks(string value)
    {
        remarks = value;
    }

    internal string GetSummary()
    {
        return summary;
    }

    internal void SetSummary(string value)
    {
        summary = value;
    }

    internal string GetReference()
    {
        return reference;
    }

    internal void SetReference(string value)
    {
        reference = value;
    }

    internal DateTime GetTimestamp()
    {
        return timestamp;
    }

    internal void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }

    internal string GetRegion()
    {
        return region;
    }

    internal void SetRegion(string value)
    {
        region = value;
    }

    /// <summary>
    /// Writes the entry to the specified writer.
    /// </summary>
    /// <param name="writer">The table writer.</param>
    public override void Render(StreamTableWriter writer)
    {
        // The encryptor is set before any field is written, so every value that follows goes
        // through the node found here.
        writer.SetEncryptor(FindNode());
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        // Code is padded on the right to at least 30 characters; a null code throws here, before
        // any later field is written.
        writer.WriteNameValue(StringDecoder2.GetString(1580250876), code.PadRight(30));
        // Region is passed through a format string, so a null region yields the format text with
        // an empty slot instead of failing.
        writer.WriteNameValue(StringDecoder2.GetString(1580247793), string.Format(StringDecoder2.GetString(1580290877), region));
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249058));
        // Owner and status share one format string, so both fields are written in the same shape.
        writer.WriteNameValue(StringDecoder2.GetString(1580291004), string.Format(StringDecoder2.GetString(1580293588), owner));
        writer.WriteNameValue(StringDecoder2.GetString(1580250767), string.Format(StringDecoder2.GetString(1580293588), status));
        writer.WriteNameString(StringDecoder2.GetString(1580250782), notes);
        writer.WriteNameString(StringDecoder2.GetString(1580250795), remarks);
        writer.WriteNameString(StringDecoder2.GetString(1580250811), summary);
        writer.WriteNameString(StringDecoder2.GetString(1580249417), reference);
        // A timestamp never set stays DateTime.MinValue and is written as that value.
        writer.WriteNameDate(StringDecoder2.GetString(1580249437), timestamp);
        // Closes what WriteBeginEntry opened; it must stay before WriteEnd.
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}
