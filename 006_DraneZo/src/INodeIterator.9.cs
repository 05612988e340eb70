/*
 * A disposable node iterator that exposes its root, its whatToShow mask and its filter as
 * read-only properties, under DOM names, to script.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptType]
[ScriptObject]
[ScriptAccess(ScriptAccessKinds.All)]
internal interface INodeIterator : IDisposable
{
	[ScriptName("root")]
	ChildNode Root { get; }

	[ScriptName("whatToShow")]
	long WhatToShow { get; }

	[ScriptName("filter")]
	INodeFilter Filter { get; }
}
