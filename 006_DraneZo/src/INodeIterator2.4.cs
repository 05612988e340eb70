/*
 * Read-only root, whatToShow and filter properties exposed to script under their DOM names. The
 * iterator is disposable.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Full)]
interface INodeIterator2 : IDisposable
{
    [DomName("root")]
    ChildNode Root { get; }
    [DomName("whatToShow")]
    long WhatToShow { get; }
    [DomName("filter")]
    INodeFilter2 Filter { get; }
}
