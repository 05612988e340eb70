namespace Aspose.Cells.Kindle
{
    /// <summary>
    /// Represents a flow (i.e. file) entry.
    /// </summary>
    internal class FlowEntry
    {
        /// <summary>
        /// No rule here keeps StartIndex at or below EndIndex.
        /// </summary>
        public uint StartIndex;     // the offset to the start of the flow.
        public uint EndIndex;       // the offset to the end of the flow.
        public byte[] Raw;
    }
}
