/*
 * A binary record made of three parts that are written and read in a fixed order. Which parts are
 * included depends on a version number, which defaults to 3 and can be changed through the
 * IShortSink Write. A higher version includes more parts, so the reader and the writer must use
 * the same version.
 */
using System.IO;

internal sealed class SerializableRecord2 : BinaryRecord10, IShortSink
{
    /// <summary>
    /// Each version level adds one part: 1 covers the primary part, 2 adds the secondary part and 3
    /// adds the tertiary part.
    /// </summary>
    private short version = 3;
    private BinaryRecord3 primaryData = new BinaryRecord3();
    private PayloadData secondaryData = new PayloadData();
    private RecordEntry tertiaryData = new RecordEntry();

    public SerializableRecord2()
    {
    }

    public BinaryRecord3 GetPrimaryData()
    {
        return primaryData;
    }

    public void SetPrimaryData(BinaryRecord3 value)
    {
        primaryData = value;
    }

    public PayloadData GetSecondaryData()
    {
        return secondaryData;
    }

    public void SetSecondaryData(PayloadData value)
    {
        secondaryData = value;
    }

    public RecordEntry GetTertiaryData()
    {
        return tertiaryData;
    }

    public void SetTertiaryData(RecordEntry value)
    {
        tertiaryData = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        // For example, version 2 reads the primary and then the secondary part and leaves the
        // tertiary part at its default. A version of zero or below reads nothing.
        if (version > 0)
        {
            primaryData.ReadFrom(reader);
        }
        if (version > 1)
        {
            secondaryData.ReadFrom(reader);
        }
        if (version > 2)
        {
            tertiaryData.ReadFrom(reader);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // This must mirror ReadContent step for step, or later fields are read from the wrong
        // bytes.
        if (version > 0)
        {
            primaryData.WriteTo(writer);
        }
        if (version > 1)
        {
            secondaryData.WriteTo(writer);
        }
        if (version > 2)
        {
            tertiaryData.WriteTo(writer);
        }
    }

    /// <summary>
    /// Sets the version, not a payload. Call it before reading or writing to change which parts are
    /// handled.
    /// </summary>
    public void Write(short value)
    {
        version = value;
    }
}
