/*
 * Base for records read from a token stream. Create maps a record kind to its subclass and returns
 * null for kinds it does not know. ReadRecords loops over tokens: kind 0 calls Finish and ends the
 * loop, kinds 1 to 4 fill Version, Flags, Name and Payload, and kinds 5, 6, 9, 10 and 11 go to
 * virtual handlers that by default skip the token's payload.
 */
using System;

internal class Record
{
    /// <summary>
    /// Ids 6, 7, 9 and any id other than the listed eight return null, so callers must check the
    /// result.
    /// </summary>
    internal static Record Create(int identifier)
    {
        switch (identifier)
        {
            case 0x01:
                return new CellTextWriter();
            case 0x02:
                return new ComponentState();
            case 0x03:
                return new StreamSerializer();
            case 0x04:
                return new PairRegistrar();
            case 0x05:
                return new BoolRecord2();
            case 0x08:
                return new ChartBlobSerializer();
            case 0x0A:
                return new LinkedValueRecord();
            case 0x0B:
                return new FormulaRecord();
            default:
                return null;
        }
    }

    internal PayloadMessage4 Payload;
    internal int Version;
    internal string Name;
    internal uint Flags;

	internal void ReadRecords(RecordReader4 re, ParseContext s, SheetTableBuilder pm)
    {
        re.bqzm();
        while(true)
        {
            ParseToken c = re.bqyr();
            // Kinds 7, 8 and any unlisted kind fall out of the switch and have their payload
            // skipped, which keeps the reader at the next token.
            switch (c.Kind)
            {
                // Finish runs before returning, so overrides see every field read so far.
                case  0x00:
                    Finish(s, pm);
					return;
                case  0x01:
                    Version = re.bqyx();
                    continue;
                case  0x02:
                    Flags = re.bqzd();
					continue;
                case  0x03:
                    Name = re.bqzb();
					continue;
                case  0x04:
                    ReadPayload(re, c);
					continue;
                case  0x05:
                    ReadNested(re, c, s, pm);
					continue;
                case  0x06:
                    ReadHeader(re, c, s);
					continue;
                case  0x09:
                    ReadLink(re, c);
					continue;
                case  0x0a:
                    ReadChunk(re, c);
					continue;
                case  0x0b:
                    ReadTrailer(re, c);
					continue;
            }
            re.bqyq(c.Payload);
        }
    }

	/// <summary>
	/// The token is ignored because PayloadMessage4.Read consumes from the reader, and a later
	/// kind-4 token replaces the earlier payload.
	/// </summary>
	private void ReadPayload(RecordReader4 re, ParseToken c)
	{
		Payload = PayloadMessage4.Read(re);
	}

	internal virtual void ReadNested(RecordReader4 re, ParseToken c, ParseContext s, SheetTableBuilder pm)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadChunk(RecordReader4 re, ParseToken c)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadHeader(RecordReader4 re, ParseToken c, ParseContext s)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadSegment(RecordReader4 re, ParseToken c)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadLink(RecordReader4 re, ParseToken c)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadAttribute(RecordReader4 re, ParseToken c)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void ReadTrailer(RecordReader4 re, ParseToken c)
	{
		re.bqyq(c.Payload);
	}

	internal virtual void Finish(ParseContext s, SheetTableBuilder pm)
	{
	}
}
