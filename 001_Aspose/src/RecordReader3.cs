/// <summary>
/// Reads one length-prefixed record into Header and Body, stopping at a tag of kind 0. Kind 1
/// builds a new PartMessage and kind 2 builds a FormatRecord3 over Source; each then reads its own
/// fields. A repeated tag replaces the earlier object.
/// </summary>
internal sealed class RecordReader3
{

    internal ParseContext Source;
    internal PartMessage Header;
    internal FormatRecord3 Body;

    /// <summary>
    /// Constructor
    /// </summary>
    internal RecordReader3(ParseContext chart)
    {
        this.Source = chart;
    }

    internal void ReadRecords(RecordReader4 reader)
    {
        reader.ReadLengthAndPush();
        while (true)
        {
            ParseToken opCode = reader.ReadTag();
            switch (opCode.Kind)
            {
                case 0:
                    return;
                case 1:
                    this.Header = new PartMessage();
                    this.Header.MergeFrom(reader);
                    continue;
                case 2:
                    this.Body = new FormatRecord3(Source);
                    this.Body.ReadFrom(reader);
                    continue;
            }

            // Tags of any other kind are skipped by their payload, so the next tag can be read.
            reader.SkipField(opCode.Payload);
        } 
    }
}
