namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// own format of cellStyle, is n to 1 correspondent to packaging-format of cellStyle(Except builtInStyle) wthile n 1s.
    /// wen reading, we should ignore those inconformity ones(which have the same name's builtInStyle.) 
    /// </summary>
    class DataCellStyle
    {
        /// <summary>
        /// corresponding to cellStyle's name
        /// </summary>
        internal string Name;
        /// <summary>
        /// value of the closely related xf's attribution,-1 means not exist
        /// </summary>
        internal int XfId;
        /// <summary>
        /// value of builtinId, -1 means not exist
        /// </summary>
        internal int BuiltinId;
        /// <summary>
        /// value of iLevel
        /// </summary>
        internal int iLevel;
        /// <summary>
        /// value of hidden
        /// </summary>
        internal bool isHidden;

        /// <summary>
        /// -1 marks XfId and BuiltinId as absent, so a custom style keeps BuiltinId at -1. iLevel
        /// starts at 0 and isHidden at false.
        /// </summary>
        internal DataCellStyle()
        {
            Name = null;
            XfId = -1;
            BuiltinId = -1;
        }
    }//end class DataCellStyle
}
