namespace GalnoRas.Watermark.Options.Diagram
{
    /// <summary>
    /// Holds various parameters that may be used to alter diagram saving.
    /// </summary>
    public sealed partial class DiagramSaveOptions : SaveOptions
    {
        /// <summary>
        /// Default diagram saving options.
        /// </summary>
        public static DiagramSaveOptions Default
        {
            get
            {
                // A new instance is returned on every read, so changes do not carry over.
                return new DiagramSaveOptions();
            }
        }
    }
}
