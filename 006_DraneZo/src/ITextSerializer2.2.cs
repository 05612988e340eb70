/// <summary>
/// COM-visible contract with read-only remote access that writes its text to a supplied TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface ITextSerializer2
{
    void Write(System.IO.TextWriter p0);
}
