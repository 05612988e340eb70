namespace Aspose.Pcl.Font
{
    /// <summary>
    /// Stroke weight.
    /// </summary>
    internal enum StrokeWeight
    {
        /// <summary>
        /// Ultra thin.
        /// </summary>
        ULTRA_THIN,

        /// <summary>
        /// Extra thin. 
        /// </summary>
        EXTRA_THIN,

        /// <summary>
        /// Thin.
        /// </summary>
        THIN,

        /// <summary>
        /// Extra light.
        /// </summary>
        EXTRA_LIGHT,

        /// <summary>
        /// Light.
        /// </summary>
        LIGHT,

        /// <summary>
        /// Demi light.
        /// </summary>
        DEMI_LIGHT,

        /// <summary>
        /// Semi light.
        /// </summary>
        SEMI_LIGHT,

        /// <summary>
        /// Medium.
        /// </summary>
        Medium,

        /// <summary>
        /// Semi bold.
        /// </summary>
        SEMI_BOLD, 

        /// <summary>
        /// Demi bold.
        /// </summary>
        DEMI_BOLD,

        /// <summary>
        /// Bold.
        /// </summary>
        BOLD,

        /// <summary>
        /// Extra bold.
        /// </summary>
        EXTRA_BOLD,

        /// <summary>
        /// Black.
        /// </summary>
        BLACK,

        /// <summary>
        /// Extra black.
        /// </summary>
        EXTRA_BLACK,

        /// <summary>
        /// Ultra black.
        /// </summary>
        ULTRA_BLACK
    }
}
