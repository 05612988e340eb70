/// <summary>
/// COM-visible dispatch interface with one method, exposed to script under the name setTransform.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Interface)]
internal interface ICanvasContext
{
    [BindingName("setTransform")]
    void SetTransform(CanvasMatrix matrix);
}
