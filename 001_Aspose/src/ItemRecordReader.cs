/*
 * Reads a tagged token stream into one item's fields and an optional extension record. ReadRecords
 * loops until it reads kind 0, passing kind 1 to ReadItem and kind 10000 to ExtensionRecord.
 * ReadItem reads kinds 1 to 5 as name, label, two payload messages and an enabled flag. In both
 * loops any other kind is skipped by its payload, so unknown data does not stop the read.
 */
using Aspose.Cells;

internal sealed class ItemRecordReader
{
    internal string name;
    internal string label;
    internal PayloadMessage4 leftItem;
    internal bool isEnabled;
    internal PayloadMessage4 rightItem;
    internal ExtensionRecord extension;

    internal ItemRecordReader(ParseContext context, Worksheet worksheet)
    {
    }

    internal void ReadRecords(RecordReader4 reader)
    {
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    // A later kind-1 record overwrites every field it contains, while fields it
                    // lacks keep the values from earlier records.
                    ReadItem(reader);
                    continue;
                case 10000:
                    extension = new ExtensionRecord();
                    extension.Read(reader);
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }

    private void ReadItem(RecordReader4 reader)
    {
        reader.BeginRecord();
        while (true)
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    name = reader.ReadString();
                    continue;
                case 2:
                    label = reader.ReadString();
                    continue;
                case 3:
                    leftItem = PayloadMessage4.Read(reader);
                    continue;
                case 4:
                    isEnabled = reader.ReadBoolean();
                    continue;
                case 5:
                    rightItem = PayloadMessage4.Read(reader);
                    continue;
            }
            reader.Skip(token.Payload);
        }
    }
}
