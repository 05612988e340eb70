/*
 * Disposable COM-visible paint object that reports its PaintKind through Type.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Flags2(DispatchKind.All)]
internal interface Point2 : IDisposable {

    PaintKind Type {
        get;
    }
}
