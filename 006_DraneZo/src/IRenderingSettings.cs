/*
 * Holds rendering flags and options and renders PDF content into IPdfGraphicsWriter output. The
 * embedded, antialiased, smoothed and hinted flags and the options each have a get and a set pair,
 * while the initialized state is read-only.
 */
using DraneZo;

using System;
using System.Collections.Generic;

internal interface IRenderingSettings
{
	bool IsInitialized();

	/// <summary>
	/// Looks up a content parser by name; the indexer has a getter only.
	/// </summary>
	IContentParser this[string name]
	{
		get;
	}

	string GetName();

	bool IsEmbedded();

	void SetEmbedded(bool A_0);

	bool IsAntialiased();

	void SetAntialiased(bool A_0);

	RenderingOptions GetOptions();

	void SetOptions(RenderingOptions A_0);

	bool IsSmoothed();

	void SetSmoothed(bool A_0);

	bool IsHinted();

	void SetHinted(bool A_0);

	IPdfGraphicsWriter Render(IPdfDocument2 A_0, IContentNode A_1, RenderTarget A_2);

	IPdfGraphicsWriter Render(IPdfDocument2 A_0, IContentNode A_1, RenderTarget A_2, out ContentContext A_3);

	/// <summary>
	/// Each BeginRender returns an IAsyncResult for tracking completion, and each has a Render
	/// overload taking exactly the same arguments.
	/// </summary>
	IAsyncResult BeginRender(IPdfDocument2 A_0, IPdfObject A_1, INamedResourceMap A_2, RenderTarget A_3, IMatrixTransform2 A_4);

	IPdfGraphicsWriter Render(IPdfDocument2 A_0, IPdfObject A_1, INamedResourceMap A_2, RenderTarget A_3, IMatrixTransform2 A_4);

	IPdfGraphicsWriter Render(List<IContentParser> A_0, ContentContext A_1);

	List<IContentParser> GetNodes(IPdfObject A_0, INodeInfo A_1);

	IAsyncResult BeginRender(IPdfDocument2 A_0, IPdfObject A_1, INamedResourceMap A_2, ContentContext A_3);

	IPdfGraphicsWriter Render(IPdfDocument2 A_0, IPdfObject A_1, INamedResourceMap A_2, ContentContext A_3);

	IAsyncResult BeginRender(IPdfDocument2 A_0, IContentNode A_1, ContentContext A_2);

	IPdfGraphicsWriter Render(IPdfDocument2 A_0, IContentNode A_1, ContentContext A_2);
}
