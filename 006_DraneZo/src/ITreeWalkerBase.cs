/*
 * Script-exposed, disposable base for tree traversal that holds a root node, a whatToShow value as
 * a long, and a filter; the node iterator inherits it.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.Window | IAttributeValue2.Worker)]
internal interface ITreeWalkerBase : IDisposable
{
    [BindingName("root")]
    INodeOptions Root { get; }

    [BindingName("whatToShow")]
    long WhatToShow { get; }

    [BindingName("filter")]
    INodeFilter Filter { get; }
}
