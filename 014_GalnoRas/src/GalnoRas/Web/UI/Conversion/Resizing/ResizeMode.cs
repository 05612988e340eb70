namespace Galnoras.Web.UI.Conversion.Resizing
{
    #region Resize mode

    /// <summary>
    /// Resize mode enumeration.
    /// </summary>
    public enum ResizeMode
    {
        /// <summary>
        /// Reflow elements to fit new size and zoom setting.
        /// </summary>
        Reflow = 0,
        /// <summary>
        /// Resize initial document by zooming and apply reflow to fit new size.
        /// </summary>
        Zoom = 10
    }

    #endregion
}
