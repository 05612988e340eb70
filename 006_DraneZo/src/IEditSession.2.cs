using System;

/// <summary>
/// Disposable edit-session contract that links to a next session. It exposes the window, root
/// element, styles, container, node, boundary points, bookmark and selection range.
/// </summary>
internal interface IEditSession : IChainedReader, IDisposable, IEditScope
{
	IEditSession GetNext();
	Document3 GetSelection();
	IComputedStyleWindow GetWindow();
	Element2 GetRootElement();
	ICssStyleDeclaration GetElement();
	ITextStyle GetStyleSheet();
	/// <summary>
	/// Collapsed and empty are separate flags, each with its own setter.
	/// </summary>
	bool IsCollapsed();
	void SetCollapsed(bool collapsed);
	NodeContainer GetContainer();
	ChangeResult GetNode();
	void SetNode(ChangeResult node);
	BoundaryPoint GetStartPoint();
	BoundaryPoint GetEndPoint();
	IObjectFactory2 GetBookmark();
	RenderableElement GetSelectionRange();
	void SetSelectionRange(RenderableElement range);
	bool IsEmpty();
	void SetEmpty(bool empty);
	double GetTimeStamp();
}
