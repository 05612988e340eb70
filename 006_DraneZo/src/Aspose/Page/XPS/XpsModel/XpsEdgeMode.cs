namespace Aspose.Page.XPS.XpsModel
{
    /// <summary>
    /// Describes edge anti-aliasing mode for XPS graphics objects.
    /// </summary>
    internal enum XpsEdgeMode
    {
        /// <summary>
        /// Enables edge anti-aliasing.
        /// </summary>
        None,

        /// <summary>
        /// Disables edge anti-aliasing.
        /// </summary>
        Aliased
    }
}
