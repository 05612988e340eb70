namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// DataDxf collection must be store differential formatting of DataXf before Styles-Tag
    /// outputting,define differential formatting records.
    /// </summary>
    class DataDxf
    {
        /// <summary>
        /// Information of font
        /// </summary>
        internal DataFont FontInfo;
        /// <summary>
        /// Information of fill
        /// </summary>
        internal DataFill FillInfo;
        /// <summary>
        /// Information of border
        /// </summary>
        internal DataBorder BorderInfo;
        /// <summary>
        /// Information of format
        /// </summary>
        internal Record.FormatRecord NumFmtInfo;
        /// <summary>
        /// Information of Alignment
        /// </summary>
        internal DataAlignment AlignInfo;
        /// <summary>
        /// Information of Protect
        /// </summary>
        internal DataProtection ProtectInfo;
    }
}
