namespace Aspose.Cells.Kindle
{
    /// <summary>
    /// Represents an FDST Header
    /// </summary>
    internal class FdstHeader
    {
        /// <summary>  
        /// Represents an FDST symbol as&#160;  
        /// <c>0x46445354</c> (i.e. <c>FDST</c>).  
        ///&#160;<br/>  
        /// This is a constant value.  
        /// </summary>  
        public const uint FdstSymbolValue = 0x46445354;
        /// <summary>  
        /// Represents an FDST symbol as %x46 %x44 %x53 %x54 (i.e.&#160;  
        /// <c>FDST</c>).  
        /// </summary>  
        public uint FdstSymbol;
        /// <summary>
        /// These fields start at zero; FdstSymbol stays zero until FdstSymbolValue is assigned.
        /// </summary>
        public uint HeaderLength;   // (fhl) The size of FDST record header. 
        public uint EntriesCount;   // (f_num) the number of entries.
    }
}
