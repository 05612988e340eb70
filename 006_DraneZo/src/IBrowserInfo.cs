/// <summary>
/// A COM-visible contract with read-only remote access that reports a name string and a version
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IBrowserInfo {
    string GetName();
    string GetVersion();
}
