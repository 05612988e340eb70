namespace Aspose.Cells.Kindle
{
    /// <summary>
    /// Represents a fragment entry -&gt; RESC/text flows.
    /// </summary>
    internal class FragmentEntry
    {
        /// <summary>  
        /// The index of the text fragment that this fragment belongs to (i.e the parent, which must be from the main text).  
        /// </summary>  
        public uint OriginalTextIndex;
        /// <summary>  
        /// The path of the parent of this fragment.  
        /// </summary>  
        public string ParentPath;
        /// <summary>  
        /// The index of this fragment in the text.  
        /// </summary>  
        public uint TextIndex;
        /// <summary>
        /// TextIndex and TextLength are independent; no check keeps their sum inside the text.
        /// </summary>
        public uint TextLength;     // the length of the fragment text.
    }
}
