/*
 * Disposable, script-facing node iterator contract exposing its root, a long whatToShow value and
 * an INodeFilter, all three read-only.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface INodeIterator : IDisposable
{
    [DomName("root")]
    OpcodeEntry Root { get; }

    [DomName("whatToShow")]
    long WhatToShow { get; }

    [DomName("filter")]
    INodeFilter Filter { get; }
}
