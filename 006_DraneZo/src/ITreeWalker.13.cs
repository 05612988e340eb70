/*
 * COM-visible, disposable tree walker that exposes to scripts a read-only root node, a long
 * whatToShow value and a node filter.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[Definition]
[ComponentVersion(AttributeTarget.Public)]
internal interface ITreeWalker : IDisposable
{
    [ApiName("root")]
    DocumentNode Root { get; }

    [ApiName("whatToShow")]
    long WhatToShow { get; }

    [ApiName("filter")]
    INodeFilter Filter { get; }
}
