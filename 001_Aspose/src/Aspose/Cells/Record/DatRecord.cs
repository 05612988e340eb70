using Aspose.Cells.Charts;
namespace Aspose.Cells.Record
{
    /// <summary>
    /// Stores the properties of the data table. This record is optional and is 
    /// present in the file only if the data table is displayed. 
    /// This record is part of a Chart BIFF substream that begins with a BOF record with the 
    /// substream type set to 0x0020. The lobject record completes this Chart substream
    /// </summary>
    internal class DatRecord : BIFFRecord
    {
        internal DatRecord()
        {
            Identifier = 0x1063;
            Length = 2;
            // Starts with the low four bits set. Each false property clears one of them.
            data = new byte[]
            {
                0x0f,
                0x00
            };
        }
        /// <summary>
        /// Sets Data Table
        /// </summary>
        /// <param name="dataTable">dataTable</param>
        internal void SetDataTable(ChartDataTable dataTable)
        {
            if (!dataTable.HasHorizontalBorder)
            {
                data[0] = (byte)(data[0] & 0xFE);
            }
            if (!dataTable.HasVerticalBorder)
            {
                data[0] = (byte)(data[0] & 0xFD);
            }
            if (!dataTable.HasOutlineBorder)
            {
                data[0] = (byte)(data[0] & 0xFB);
            }
            if (!dataTable.ShowLegendKey)
            {
                // Mask 0x07 clears bit 3 and every higher bit.
                data[0] = (byte)(data[0] & 0x07);
            }
        }
    }
}
