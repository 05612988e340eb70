namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Identifies a series of basic serif styles.
    /// </summary>
    internal enum SerifStyle
    {
        /// <summary>
        /// None serif.
        /// </summary>
        NONE,

        /// <summary>
        /// Sans serif - square.
        /// </summary>
        SANS_SERIF_SQUARE, 

        /// <summary>
        /// Sans serif - round.
        /// </summary>
        SANS_SERIF_ROUND, 

        /// <summary>
        /// Serif - line.
        /// </summary>
        SERIF_LINE,

        /// <summary>
        /// Serif - triangle.
        /// </summary>
        SERIF_TRIANGLE,

        /// <summary>
        /// Serif - swath.
        /// </summary>
        SERIF_SWATH,

        /// <summary>
        /// Serif - block.
        /// </summary>
        SERIF_BLOCK,
        
        /// <summary>
        /// Serif - bracket.
        /// </summary>
        SERIF_BRACKET,

        /// <summary>
        /// Roundedbracket.
        /// </summary>
        ROUNDED_BRACKET, 

        /// <summary>
        /// Flair serif.
        /// </summary>
        FLAIR_SERIF, 

        /// <summary>
        /// Script non-connecting.
        /// </summary>
        SCRIPT_NON_CONNECTING,

        /// <summary>
        /// Script joining.
        /// </summary>
        SCRIPT_JOINING
    }
}
