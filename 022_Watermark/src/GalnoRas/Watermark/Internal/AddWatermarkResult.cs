namespace GalnoRas.Watermark.Internal
{
    /// <summary>
    /// Represents a single result object for AddWatermark operation.
    /// </summary>
    public struct AddWatermarkResult
    {
        /// <summary>
        /// Initializes a new instance of the AddWatermarkResult.
        /// </summary>
        /// <param name="numberAppliedWatermarks">The number of watermarks 
        /// successfully applied to the document.</param>
        public AddWatermarkResult(int numberAppliedWatermarks)
            : this()
        {
            // Chaining to this() zero-initialises the struct first. Older C# rules require that
            // before an auto-property setter can run in a struct constructor.
            NumberAppliedWatermarks = numberAppliedWatermarks;
        }
        /// <summary>
        /// Gets the number of watermarks successfully applied to the document.
        /// </summary>
        public int NumberAppliedWatermarks { get; set; }
    }
}
