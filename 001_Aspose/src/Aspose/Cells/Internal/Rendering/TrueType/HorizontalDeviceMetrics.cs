using System;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    ///<para> This class represents the horizontal device metrics table.</para>
    ///<para>  HDMX Table</para>
    /// 
    ///  The hdmx table contains glyph widths that are scaled to a device's 
    ///  resolution.  Device metrics tables are optimized for particular 
    ///  output devices and rasterization options.  They are not scalable.
    /// 
    ///  Name    | Type        | Description
    ///  --------+-------------+-----------------------------------------
    ///  Version | ushort      | Table version number (0 or 1) 
    ///  numRecs | short       | Number of device records.
    ///  recSize | int         | Size of a device record, 4 byte aligned.
    ///  records | DeviceRecord| Array of device records.  
    /// 
    /// </summary>
    internal class HorizontalDeviceMetrics
    {
        /// <summary>
        /// Table version number. Set to 0.
        /// </summary>
        internal readonly ushort TableVersion;
        /// <summary>
        /// Number of device records.
        /// </summary>
        internal readonly short NumberOfDeviceRecords;
        /// <summary>
        /// Size of each device record.
        /// </summary>
        internal readonly int SizeOfDeviceRecord;
        /// <summary>
        /// Array of DeviceRecord
        /// </summary>
        internal readonly DeviceRecord[] Records;

        internal HorizontalDeviceMetrics(  BigEndianBinaryReader reader, 
                                    TableDirEntry hdmx, int numGlyphs )
        {
           
 
            if ( hdmx == null )
            {
                TableVersion = 0;
                NumberOfDeviceRecords = 0;
                SizeOfDeviceRecord = 0;
                Records = null;
                return;
            }
            reader.BaseStream.Position = hdmx.Offset;
            TableVersion = reader.ReadUInt16();
            NumberOfDeviceRecords = reader.ReadInt16();
            SizeOfDeviceRecord = reader.ReadInt32();
            Records = new DeviceRecord[ NumberOfDeviceRecords ];
            for ( int i = 0; i < NumberOfDeviceRecords; i++ )
            {
                reader.BaseStream.Position = hdmx.Offset + 8+ i * SizeOfDeviceRecord;
                DeviceRecord rec = new DeviceRecord();
                rec.PixelSize =  reader.ReadByte();
                rec.MaximumWidth = reader.ReadByte();
                rec.Widths =  reader.ReadBytes( numGlyphs );
                Records[i] = rec;
            }
        }
    }

}
