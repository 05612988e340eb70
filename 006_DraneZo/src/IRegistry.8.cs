/// <summary>
/// Fluent registry whose methods each return IRegistry so that calls can chain; each type argument
/// needs a public parameterless constructor.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.Declared)]
internal interface IRegistry
{
    IRegistry Register<T>() where T : zmx, new();
    IRegistry RegisterHandler<T>() where T : ActionHandler, new();
    IRegistry RegisterProvider<T>() where T : fey, new();
}
