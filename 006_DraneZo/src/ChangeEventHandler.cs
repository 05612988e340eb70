/// <summary>
/// COM-visible delegate that takes a sender object and ChangeEventArgs and returns nothing.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion(ApiVersionKind.Internal)]
delegate void ChangeEventHandler(object p0, ChangeEventArgs p1);
