using System;

namespace Aspose.Cells.Internal.Rendering
{
    internal class LogPalette : IGdiObject
    {
        PaletteEntry[] mPalEntry;
        uint mHandle = 0;
        
        // Initializes a new instance of the LogPalette class
        internal LogPalette()
        {
        }
        
        internal void ReadEmf(MetafileEmfRecordReader reader)
        {
            mHandle = reader.ReadUInt32();

            reader.ReadInt16(); // version
            int entryCount = (ushort)reader.ReadInt16();
            mPalEntry = new PaletteEntry[entryCount];

            for (int i = 0; i < entryCount; i++)
            {
                mPalEntry[i] = new PaletteEntry();
                mPalEntry[i].Red = reader.ReadByte();
                mPalEntry[i].Green = reader.ReadByte();
                mPalEntry[i].Blue = reader.ReadByte();
                mPalEntry[i].Flags = (PeFlags)reader.ReadByte();
            }
        }

        // Gets or sets the handle of the GDI object that inherits the IGdiObject interface
        public uint Handle { get { return mHandle; } set { mHandle = value; } }
        
        // Gets the type of the GDI object that inherits the IGdiObject interface
        GdiObjectType IGdiObject.Type
        {
            get { return GdiObjectType.Palette; }
        }

        
        // Gets the palette entries
        internal PaletteEntry[] PaletteEntries
        {
            get { return mPalEntry; }
        }
    }
}
