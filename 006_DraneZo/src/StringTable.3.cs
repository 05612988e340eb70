/*
 * Reads and writes a record of 18 UTF-16 strings behind a fixed header of 65535, 18 and 0. Each
 * slot is a character count followed by twice that many bytes, and 0 marks a missing string.
 */
using System;
using System.IO;

internal sealed class StringTable : RecordBase
{
    private string[] strings = new string[18];

    public StringTable()
        : base()
    {

    }

    internal string[] Strings()
    {
        return this.strings;
    }

    internal void SetStrings(string[] value)
    {
        this.strings = value;
    }

    protected override void __n3badd19ed5a29df4f6f305ad(BinaryReader reader)
    {
        if (BinaryIntegers.gtzf(reader) != 65535 || BinaryIntegers.gtzf(reader) != 18 || BinaryIntegers.gtzf(reader) != 0)
        {
            throw new Exception(StringTable2.ezih(935804651));
        }

        for (int i = 0; i < 18; i++)
        {
            int num2 = BinaryIntegers.gtzf(reader);
            // A zero length leaves the slot untouched, so an empty string written earlier reads
            // back as null.
            if (num2 != 0)
            {
                byte[] bytes = reader.ReadBytes(num2 * 2);
                this.strings[i] = System.Text.Encoding.Unicode.GetString(bytes);
            }
        }
    }

    protected override void WriteTo(BinaryWriter writer)
    {
        BinaryIntegers.gtzi(writer, 65535);
        BinaryIntegers.gtzi(writer, 18);
        BinaryIntegers.gtzi(writer, 0);

        // Slots 6 and 7 are overwritten with one fixed string on every write, whatever the caller
        // stored there.
        this.strings[6] = StringTable2.ezih(936640711);
        this.strings[7] = StringTable2.ezih(936640711);

        for (int i = 0; i < 18; i++)
        {
            if (this.strings[i] != null)
            {
                // string.Length counts UTF-16 code units, matching the reader's byte count over
                // two.
                BinaryIntegers.gtzi(writer, this.strings[i].Length);
                writer.Write(System.Text.Encoding.Unicode.GetBytes(this.strings[i]));
            }
            else
            {
                BinaryIntegers.gtzi(writer, 0);
            }
        }
    }
}
