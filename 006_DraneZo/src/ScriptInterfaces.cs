/// <summary>
/// Interfaces exposed to script: a JsAccess attribute marks each one as Full, Partial or Hidden,
/// and CssName attributes give the script-side names of members, such as getComputedStyle,
/// addColorStop or createEvent. Several are also marked COM-visible. Hidden interfaces carry the
/// same attribute with JsExposureKind.Hidden, so the exposure level is chosen for each interface
/// explicitly.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Partial)]
internal interface IElementList
{
	/// <summary>
	/// Read-only property, so script can read Elements but cannot replace it.
	/// </summary>
	air Elements
	{
		get;
	}
}

[JsAccess(JsExposureKind.Hidden)]
internal interface ICanvasContext
{
	/// <summary>
	/// Takes two sets of center coordinates and radius, plus a colorResolver that turns a color
	/// string into a System.Drawing.Color.
	/// </summary>
	ICanvasGradient CreateGradient(double x0, double y0, double r0, double x1, double y1, double r1, System.Func<string, System.Drawing.Color> colorResolver);
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Partial)]
internal interface IDocumentNode5
{
	sth GetInfo();
	gps GetLayout();
	lim GetResources();
	olz GetAnnotations();
	sr FindChild(jpq key);
	System.Collections.Generic.IEnumerable<sr> GetChildren();
	sr GetParent();
	void RemoveChild(sr child);
	/// <summary>
	/// InsertChild takes both an existing child sr and a pzm item, while AppendItem takes only the
	/// item.
	/// </summary>
	void InsertChild(sr child, pzm item);
	void AppendItem(pzm item);
	System.Collections.Generic.IEnumerable<aaay> GetFields();
	System.Collections.Generic.IEnumerable<ResourceResolver> GetActions();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IStyledElement
{
	[CssName("style")]
	ICssDeclaration Style
	{
		get;
	}
}

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface IStringProperties
{
	string GetName();
	void SetName(string name);
	string GetValue();
	void SetValue(string value);
	string GetLabel();
	void SetLabel(string label);
	pha GetOwner();
	void SetOwner(pha owner);
	gir GetKind();
	bool IsDirty();
	void SetDirty(bool dirty);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("FileList")]
[JsAccess(JsExposureKind.Full)]
internal interface IFileList : System.Collections.Generic.IEnumerable<INamedResource>, System.Collections.IEnumerable
{
	/// <summary>
	/// IndexerName and CssName together name this indexer Item in metadata and item for script.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[CssName("item")]
	INamedResource this[int index]
	{
		get;
	}
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface ICanvasGradient
{
	[CssName("addColorStop")]
	void AddColorStop(double offset, string color);
}

[JsAccess(JsExposureKind.Hidden)]
internal interface IStreamLoader
{
	/// <summary>
	/// All three overloads take a ResourceKey and differ only in where the data comes from: a
	/// locator, a path string or an open Stream.
	/// </summary>
	ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, ResourceLocator locator);
	ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, string path);
	ReaderResult<ResourceKind, ResourceKey> Load(ResourceKey key, System.IO.Stream stream);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IEventFactory
{
	[CssName("createEvent")]
	hjd CreateEvent(string eventType);
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IStyleProvider : IDocumentHolder
{
	/// <summary>
	/// Both overloads share the script name getComputedStyle; the second one adds a pseudoElement
	/// string, so the two differ only by argument count.
	/// </summary>
	[CssName("getComputedStyle")]
	ICssDeclaration GetComputedStyle(Element2 element);
	[CssName("getComputedStyle")]
	ICssDeclaration GetComputedStyle(Element2 element, string pseudoElement);
}

[JsAccess(JsExposureKind.Hidden)]
internal interface IDisposableReader : IDisposableHandle, System.IDisposable
{
	string ReadName();
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface INodeIterator : System.IDisposable
{
	[CssName("root")]
	DomNode Root
	{
		get;
	}
	/// <summary>
	/// whatToShow is a long and is read-only, like root and filter.
	/// </summary>
	[CssName("whatToShow")]
	long WhatToShow
	{
		get;
	}
	[CssName("filter")]
	INodeFilter Filter
	{
		get;
	}
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("CSSValueList")]
[JsAccess(JsExposureKind.Full)]
internal interface ICssValueList
{
	[CssName("length")]
	int Length
	{
		get;
	}
	/// <summary>
	/// length and item together give indexed access to the CssValue2 entries, but this interface
	/// does not declare enumeration.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[CssName("item")]
	CssValue2 this[int index]
	{
		get;
	}
}

[JsAccess(JsExposureKind.Hidden)]
internal interface IGraphicsContext5 : IScopedResource, System.IDisposable, npe
{
	IGraphicsContext5 Clone();
	LockTarget GetTarget();
	IStyleProvider GetStyleProvider();
	Element2 GetDocument();
	ICssDeclaration GetElement();
	bool IsClipped();
	void SetClipped(bool clipped);
	IPageSession GetClipPath();
	rmq GetMatrix();
	rmq GetInverseMatrix();
	IGraphicsContext6 GetParentContext();
	System.Drawing.RectangleF GetBounds(bool includeClip);
	System.Drawing.RectangleF GetClipBounds();
	System.Drawing.RectangleF GetViewport();
	/// <summary>
	/// Returns success as a bool and hands back the rendered bytes and an iso info through out
	/// values; a CancellationToken lets the caller stop the render.
	/// </summary>
	bool TryRender(Alignment alignment, ygo format, out byte[] data, out iso info, System.Threading.CancellationToken cancellationToken);
	bool IsDirty();
	void SetDirty(bool dirty);
}

/// <summary>
/// Base of IDisposableReader above; it adds only a read-only Type property to IDisposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface IDisposableHandle : System.IDisposable
{
	aanr Type
	{
		get;
	}
}
