/*
 * Declares a disposable, COM-visible tree walker exposing its root node, a whatToShow value typed
 * as long, and a node filter.
 */
using System;
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
interface ITreeWalker : IDisposable
{
    [Binding("root")]
    IDocumentNode4 Root { get; }

    [Binding("whatToShow")]
    long WhatToShow { get; }

    [Binding("filter")]
    INodeFilter Filter { get; }
}
