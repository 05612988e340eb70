namespace Galnoras.Engine.Documents
{
#region Cells Save Format

    /// <summary>
    ///  Specifies target Cells file format.
    /// </summary>
    internal enum CellsSaveFormat
    {
        /// <summary>
        ///  Indicates the SaveFormat will be based on the extension of the file name you are saving to.
        /// </summary>
        Auto = 0,
  
        /// <summary>
        ///  A comma separated file.
        /// </summary>
        CSV = 1,

        /// <summary>
        ///  Binary file format of the older Excel97-2003.
        /// </summary>
        Excel97To2003 = 5,
  
        /// <summary>
        ///  Binary file format Excel 2007. Supports the xlsx extension. 
        ///  Supports both 2006 and 2007 OpenXml formats. 2007 Format adds external launch cell and exclusion of blank defined names support.
        /// </summary>
        Xlsx = 6,
  
        /// <summary>
        ///  Binary file format Excel 2007 with Macros. Supports the xlsm extension.
        /// </summary>
        Xlsm = 7,
  
        /// <summary>
        ///  A tab delimited file.
        /// </summary>
        TabDelimited = 11,
  
        /// <summary>
        ///  A web or an html file.
        /// </summary>
        Html = 12,
  
        /// <summary>
        /// A portable file file format.
        /// </summary>
        Pdf = 13,

        /// <summary>
        /// Open Document Spreeadsheet file format.
        /// </summary>
        ODS = 14,

        /// <summary>
        /// Microsoft Excel 2003 SpreadshhetXM format.
        /// </summary>
        SpreadsheetML = 15,

        /// <summary>
        /// Binary file format of Excel 2007 Binary Workbook.
        /// </summary>
        Xlsb = 16,

        /// <summary>
        /// Jpeg and Jpg share 17, so they compare equal and ToString may return either name.
        /// </summary>
        Jpeg = 17,
        Jpg = 17,

        /// <summary>
        /// Unknown is 255, far from the rest; numbering also skips 2 to 4 and 8 to 10, so members
        /// cannot be found by stepping through a contiguous range.
        /// </summary>
        Unknown = 255

    }

#endregion
}
