/*
 * COM-visible, disposable tree walker exposing root, whatToShow and filter to script as read-only
 * properties, like the DOM TreeWalker.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Level3)]
[xch]
[WebIdl]
internal interface ITreeWalker2 : IDisposable
{
    [JsName("root")]
    DomNode Root { get; }

    [JsName("whatToShow")]
    long WhatToShow { get; }

    [JsName("filter")]
    NodeFilter Filter { get; }
}
