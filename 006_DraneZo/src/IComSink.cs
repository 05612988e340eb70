/// <summary>
/// COM-visible, disposable sink whose Connect takes a target and returns an IConnection.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface IComSink : System.IDisposable
{
    IConnection Connect(IConnectTarget target);
}
