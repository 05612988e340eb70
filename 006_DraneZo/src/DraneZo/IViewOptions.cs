namespace DraneZo
{
    /// <summary>
    /// ZoomAndPan is an unsigned 16-bit value, which matches the DOM attribute type.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [ElementMarker]
    [bdb]
    [Config(ElementFlags.Interface | ElementFlags.Exposed)]
    internal interface IViewOptions
    {
        /// <summary>
        /// Gets or sets the zoom and pan.
        /// </summary>
        [DomName("zoomAndPan")]
        ushort ZoomAndPan { get; set; }
    }
}
