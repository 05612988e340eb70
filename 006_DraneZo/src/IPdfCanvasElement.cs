/// <summary>
/// Contract with limited JsAccess that returns sth, gps, olz and iyh parts, with SetDestination
/// overloaded for a ContextPainter or a dxg.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Limited)]
internal interface IPdfCanvasElement
{
    sth GetTarget();
    gps GetLayout();
    olz GetAppearance();
    iyh GetActions();
    void SetDestination(ContextPainter destination);
    void SetDestination(dxg destination);
}
