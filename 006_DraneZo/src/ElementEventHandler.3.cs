/// <summary>
/// Handler delegate that takes a sender object and an hjd argument, marked COM-visible and with
/// JsAccess at JsExposureKind.All.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.All)]
internal delegate void ElementEventHandler(object sender, hjd e);
