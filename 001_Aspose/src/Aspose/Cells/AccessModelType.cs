using System;

namespace Aspose.Cells
{
    /// <summary>
    /// Describes the type of the information denied to access.
    /// <remarks>This enum has a System.FlagsAttribute attribute that allows a bitwise combination of its member values.</remarks>
    /// </summary>
    [Flags]
    internal enum AccessModelType
    {
        /// <summary>
        /// Nothing denied to access.
        /// </summary>
        None = 0,
        /// <summary>
        /// All data types are denied to access.
        /// </summary>
        All = 0x001FFFFF,
        /// <summary>
        /// Height of all cells would be denied to access.
        /// </summary>
        RowHeight = 0x00000001,
        /// <summary>
        /// Width of all cells would be denied to access.
        /// </summary>
        ColumnWidth = 0x00000002,
        /// <summary>
        /// Column style data would be denied to access.
        /// </summary>
        ColumnStyle = 0x00000004,
        /// <summary>
        /// Cell data would be denied to access.
        /// </summary>
        CellsData = 0x00000008 | 0x00000001,
        /// <summary>
        /// Style data in all cells would be denied to access.
        /// </summary>
        StyleCollection = 0x00000080 | 0x00100000,
        /// <summary>
        /// Worksheet names, workbook names and such smaller data would be denied to access.
        /// </summary>
        GlobalStructure = 0x00000100 | 0x00100000,
    }
}
