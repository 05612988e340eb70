/*
 * Declares a read-only, COM-visible tree-walker view exposing a root node, a whatToShow value and
 * a node filter, each under a lower-case serial name.
 */
using System;
using System.Runtime.InteropServices;

[yov]
[Provider((ProviderKind)3)]
[Exclude]
[ComVisible(true)]
internal interface IDomTreeWalker : IDisposable
{
    [SerialName("root")]
    DomNodeBase Root
    {
        get;
    }

    [SerialName("whatToShow")]
    long WhatToShow
    {
        get;
    }

    [SerialName("filter")]
    INodeFilter Filter
    {
        get;
    }
}
