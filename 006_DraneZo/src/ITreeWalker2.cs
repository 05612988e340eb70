/*
 * Script-visible, disposable tree walker contract exposing a read-only root node, whatToShow mask
 * and node filter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[ScriptableAttribute]
[InteropMarkerAttribute]
[PriorityAttribute(PriorityLevel.High)]
internal interface ITreeWalker2 : System.IDisposable
{
[DomNameAttribute("root")]
Node3 Root { get; }
[DomNameAttribute("whatToShow")]
long WhatToShow { get; }
[DomNameAttribute("filter")]
INodeFilter Filter { get; }
}
