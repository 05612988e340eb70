/// <summary>
/// COM-visible contract with read-only remote access, exposing a single Content property of type
/// IResolvedNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read)]
internal interface IHasContent
{
    IResolvedNode Content { get; }
}
