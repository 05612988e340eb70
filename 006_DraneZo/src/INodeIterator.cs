/*
 * Disposable, scriptable node iterator exposing its root, its whatToShow value as a long and its
 * filter, all read-only.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface INodeIterator : IDisposable
{
	[Tag("root")]
	Node4 Root2
	{
		get;
	}

	[Tag("whatToShow")]
	long WhatToShow2
	{
		get;
	}

	[Tag("filter")]
	INodeFilter Filter2
	{
		get;
	}
}
