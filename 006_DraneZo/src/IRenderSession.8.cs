/*
 * A disposable IResourceType with an IPathContext2 state and a chc context, both settable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level3)]
internal interface IRenderSession : IResourceType, IDisposable
{
    IPathContext2 GetSessionState();

    void SetSessionState(IPathContext2 state);

    chc GetSessionContext();

    void SetSessionContext(chc context);
}
