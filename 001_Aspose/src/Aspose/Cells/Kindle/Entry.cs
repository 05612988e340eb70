namespace Aspose.Cells.Kindle
{
    /// <summary>
    /// Represents an entry element in the output.  
    /// </summary>
    internal class Entry
    {
        /// <summary>
        /// Each of the four fields is a single byte, so every value here is limited to 0 to 255.
        /// </summary>
        public byte TagId;                  // (fdt)the tag identifier for this entry within its kind.  
        public byte ValuesPerElement;       // (fdt) the number of values conveyed by each element; 
        public byte ValuesDescriptorByteMask;   // (fvarwidth) -> size of the value field that describes the element.   
        public byte EndOfValuesDescriptorByte;  // (func) an unsigned value that ends the value descriptor field.  
        /// <summary>  
        /// Constructs an <see cref="Entry"/> object using the specified values.  
        /// </summary>  
        /// <param name="tagId">The tag identifier for this entry.</param>  
        /// <param name="valuesPerEle">The number of values per element.</param>  
        /// <param name="valesDescByteMask">The value descriptor byte mask.</param>  
        /// <param name="endOfDesByte">The end of value descriptor byte.</param>  
        public Entry(byte tagId, byte valuesPerEle, byte valesDescByteMask, byte endOfDesByte)
        {
            // Arguments are stored exactly as given; nothing checks that the mask, end byte and
            // values per element agree with each other.
            TagId = tagId;
            ValuesPerElement = valuesPerEle;
            ValuesDescriptorByteMask = valesDescByteMask;
            EndOfValuesDescriptorByte = endOfDesByte;
        }
    }
}
