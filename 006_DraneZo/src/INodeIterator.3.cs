/*
 * Disposable, script-visible node iterator that exposes its root node, its whatToShow mask as a
 * long and its node filter, all read-only.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.Inspectable)]
internal interface INodeIterator : IDisposable
{
    [ScriptName("root")]
    Node2 Root { get; }

    [ScriptName("whatToShow")]
    long WhatToShow { get; }

    [ScriptName("filter")]
    INodeFilter Filter { get; }
}
