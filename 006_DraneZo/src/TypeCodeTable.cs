/*
 * Recognizes a subtable header through a RecordFilter that accepts first-short magic 534 or 535,
 * then picks the format and header length from which magic is present.
 */
using System;
using System.IO;

internal sealed class TypeCodeTable : OpenTypeSubtable
{
    protected override bool CanDecode()
    {
        // Only 535 headers can be decoded, although the filter also accepts 534.
        return this.GetHeader().GetMagic() == 535;
    }

    public static RecordFilter CreateTypeTable()
    {
        RecordFilter validMagicAsList = new RecordFilter();
        validMagicAsList.SetSecondShort(0);
        validMagicAsList.AddFirstShort(534);
        validMagicAsList.AddFirstShort(535);
        validMagicAsList.SetInt(61467);
        return validMagicAsList;
    }
    protected override RecordFilter CreateHeader() => CreateTypeTable();

    protected override short GetFormat()
    {
        // If either buffer is missing the format is 534; only when both are present is it 535.
        if (this.GetSecondBuffer() == null || this.GetThirdBuffer() == null)
            return 534;

        return 535;
    }

    protected override int GetFullHeadLength()
    {
        // A 534 header counts 50 bytes; any other magic counts 66.
        if (this.GetHeader().GetMagic() == 534)
            return 50;

        return 66;
    }

    protected override void ReadHeader(BinaryReader reader)
    {
        // A new filter is built on each call, and a mismatch throws FormatException.
        bool validMagicIsPresent = RecordFilter.Matches(this.CreateHeader(), reader);
        if (!validMagicIsPresent)
            throw new System.FormatException("Wrong magic or format or version");
    }
}
