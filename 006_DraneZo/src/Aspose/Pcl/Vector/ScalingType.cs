namespace Aspose.Pcl.Vector
{
    /// <summary>
    /// Scaling mode, use during vector graphic objects collection parsing.
    /// </summary>
    internal enum ScalingType
    {
        /// <summary>
        /// Anisotropic scaling.
        /// </summary>
        Anisotropic,

        /// <summary>
        /// Isotropic scaling.
        /// </summary>
        Isotropic,

        /// <summary>
        /// This mode will apply this factor to all raster objects.
        /// </summary>
        PointFactor
    }
}
