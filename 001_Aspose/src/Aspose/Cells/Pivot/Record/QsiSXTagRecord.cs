/*
 * Builds the byte payload of a BIFF record with identifier 0x0802 that describes a pivot table.
 * SetSxTag sizes the buffer as 20 bytes plus the table name's encoded length. It then writes the
 * cache flags, two version bytes and the name. The byte after the name marks whether the table is
 * selected.
 */
using Aspose.Cells.Record;
using System;
namespace Aspose.Cells.Pivot.Record
{
    /// <summary>
    ///  Stores extra information about the PivotTable.
    /// </summary>
    internal class QsiSXTagRecord : BIFFRecord
	{
        /// <summary>
        /// Default constructor
        /// </summary>
        internal QsiSXTagRecord()
        {
            Identifier = 0x0802;
        }

        /// <summary>
        /// Set the pivottable.
        /// </summary>
        internal void SetSxTag(PivotTable pt)
        {
            string strName = pt.Name;
            Length = (Int16)(20 + BiffStringHelper.StringBytesLength(strName));

            data = new byte[Length];

            // The identifier 0x0802 is written low byte first.
            data[0] = 0x02;
            data[1] = 0x08;
            int ptr = 4;
            data[ptr] = 1; ptr += 2;

            // Bit 0 means refresh is enabled, bit 1 that the cache is invalid, bit 2 a background
            // query; only the low byte is stored.
            int grbit = 0;

            PivotCache pc = pt._pivotCache;

            if (pc.EnableRefresh)
            {
                grbit |= 0x0001;
            }
            if (pc.IsInvalid)
            {
                grbit |= 0x0002;
            }
            if (pc.IsBackgroundQuery)
            {
                grbit |= 0x0004;
            }
            data[ptr] = (byte)grbit; ptr += 2;
            data[ptr] = 0x01; ptr += 4;

            //Version information.

            data[ptr] = (byte)pt._sxView._updatedVersion; 
            // Versions below 3 are written as 8, e.g. 0 after ClearVersions becomes 8.
            if (data[ptr] < 0x3) data[ptr] = 0x8; 
            ptr++;

            data[ptr] = (byte)pt._sxView._minRefreshableVersion; 
            // Below 3 is raised to 3.
            if (data[ptr] < 0x3) data[ptr] = 0x3;
            ptr++;

            data[ptr] = 0x10; ptr += 2;

            // WriteString's return value moves ptr to the byte after the name; that byte stays 0
            // unless the table is selected.
            ptr += BiffStringHelper.WriteString(data, ptr, strName);

            if (pt._isSelected) data[ptr] = 1;
        }
    }
}
