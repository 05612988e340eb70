namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// Holds common diagram watermark options.
    /// </summary>
    public abstract class DiagramWatermarkOptions : WatermarkOptions
    {
        /// <summary>
        /// Initializes the instance of <see cref="DiagramWatermarkOptions"/>.
        /// Value of <see cref="DiagramWatermarkOptions.IsLocked"/> is set by default to false.
        /// </summary>
        protected DiagramWatermarkOptions()
        {
            // This matches the bool default but keeps the documented default explicit. Derived
            // constructors run afterwards and may change it.
            IsLocked = false;
        }

        /// <summary>
        /// Gets or sets the watermark locking flag.
        /// Applicable to both page and shape watermarks.
        /// </summary>
        public bool IsLocked { get; set; }
    }
}
