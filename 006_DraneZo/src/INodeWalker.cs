/*
 * Disposable, script-exposed walker holding a root item, a long whatToShow value and a node
 * filter.
 */
using System;

using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Version3)]
interface INodeWalker : IDisposable {
	[DomName("root")]
	ContentItem Root { get; }
	[DomName("whatToShow")]
	long WhatToShow { get; }
	[DomName("filter")]
	NodeFilter Filter { get; }
}
