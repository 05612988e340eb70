/// <summary>
/// A disposable handle whose Acquire call yields a wxq value.
/// </summary>
[jcd(oad.Native)]
interface IScopeHandle : System.IDisposable
{
    wxq Acquire();
}
