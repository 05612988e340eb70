/// <summary>
/// Three fill kinds with fixed int values, exposed to COM and marked for read-write remote access.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal enum FillType : int {
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
