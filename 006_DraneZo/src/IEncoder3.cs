/// <summary>
/// COM-visible, disposable encoder that turns a uuw source into a Request. It is tagged with
/// ApiVersionKind value 3.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersion((ApiVersionKind)3)]
internal interface IEncoder3 : System.IDisposable {
    Request Encode(uuw source);
}
