using System;
using System.Collections.Generic;
using System.IO;

internal sealed class RecordBlock3 : BinaryRecord10
{
    private System.Collections.Generic.List<SprmEntry> fieldPalette = new System.Collections.Generic.List<SprmEntry>();

    private System.UInt16 fieldPalettePositionInCfo;

    public List<SprmEntry> GetRecords()
    {
        return fieldPalette;
    }

    public void SetRecords(System.Collections.Generic.List<SprmEntry> value)
    {
        fieldPalette = value;
    }
    internal System.UInt16 GetDataSize()
    {
        return fieldPalettePositionInCfo;
    }
    internal void SetDataSize(System.UInt16 value)
    {
        fieldPalettePositionInCfo = value;
    }
    /// <summary> Reads the stream and populates the object with its values.
    /// </summary>
    /// <param name="stream">Contains a Stream object with the pointer positioned at the location of the object
    /// within the stream.
    /// </param>
    protected override void ReadContent(System.IO.BinaryReader stream)
    {
        // the current position of the cursor within the stream
        long initialPosition = stream.BaseStream.Position;

        // GetDataSize bounds the read in bytes; an entry that runs past the end is still read
        // whole, and a size of 0 reads no entries.
        while (stream.BaseStream.Position < (initialPosition + GetDataSize()))
        {
            // create a new entry and call its Read method so it can read the object from the stream
            SprmEntry colourDescription = new SprmEntry();
            colourDescription.ReadFrom(stream);

            // add the entry to the field
            fieldPalette.Add(colourDescription);
        }

        // If there is padding then move the position to a WORD boundary
        if ((GetDataSize() % 2) != 0)
        {
            stream.ReadByte();
        }
    }

    protected override void WriteContent(System.IO.BinaryWriter stream)
    {
        // the current position of the cursor within the stream
        long initialPosition = stream.BaseStream.Position;

        // cycle through the entries then encode and write them to stream
        foreach (SprmEntry colourDescription in fieldPalette)
        {
            colourDescription.WriteTo(stream);
        }

        // Check if the position of the next record will be on a word boundary, if not add a byte
        if ((stream.BaseStream.Position - initialPosition) % 2 != 0)
        {
            stream.Write((System.Byte)0);
        }
    }
}
