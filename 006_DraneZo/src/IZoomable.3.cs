/// <summary>
/// A script-visible, read-write zoomAndPan value stored as an unsigned short.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IZoomable {
    [DomName("zoomAndPan")]
    ushort ZoomAndPan {
        get;
        set;
    }

}
