/*
 * Runs layout pipelines over a document, an element or a list of elements on one shared resource
 * scope, each with a cancellation token. Each Execute overload builds a fresh PipelineBuilder2,
 * runs it and keeps the result as the latest one. Lookup returns a stored collection for an
 * element and falls back to that latest result. Run performs a single step and does not change the
 * latest result.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class QueryExecutor
{
	private readonly ResourceScope3 scope;

	private readonly IGraphicsContext graphics;

	/// <summary>
	/// Set by every Execute overload; used by Lookup when no collection is stored for an element.
	/// </summary>
	private BoundsMeasurer lastResult;

	/// <summary>
	/// Keyed by each stored node's owner element; a later Store for the same element replaces the
	/// earlier entry.
	/// </summary>
	private readonly Dictionary<Element6, ItemCollection16> collections;

	public BoundsMeasurer Execute(Document7 document, CancellationToken cancellationToken)
	{
		BoundsMeasurer result = new PipelineBuilder2(scope).UseItem(document).SetCancellation(cancellationToken).Execute();
		// For a whole document, the pipeline result is also passed through RequestBuilder2, and
		// that built result is what gets stored and returned.
		return lastResult = new RequestBuilder2(scope).SetTarget(result).Build();
	}

	public BoundsMeasurer Execute(SvgElement element, TrimmedBounds bounds, CancellationToken cancellationToken)
	{
		return lastResult = new PipelineBuilder2(scope).UseSelector(element, bounds).SetCancellation(cancellationToken)
			.Execute();
	}

	public BoundsMeasurer Execute(SvgElement element, TrimmedBounds bounds, bool flag, CancellationToken cancellationToken)
	{
		return lastResult = new PipelineBuilder2(scope).UseSelector(element, bounds, flag).SetCancellation(cancellationToken)
			.Execute();
	}

	public BoundsMeasurer Execute(SvgElement element, Canvas canvas, bool flag, CancellationToken cancellationToken)
	{
		return lastResult = new PipelineBuilder2(scope).UseResult(element, canvas, flag).SetCancellation(cancellationToken)
			.Execute();
	}

	public BoundsMeasurer Execute(SvgElement element, ImageElement4 image, CancellationToken cancellationToken)
	{
		return lastResult = new PipelineBuilder2(scope).UseFixedResult(element, image).SetCancellation(cancellationToken)
			.Execute();
	}

	public BoundsMeasurer Execute(List<SvgElement> elements, TrimmedBounds bounds, CancellationToken cancellationToken)
	{
		return lastResult = new PipelineBuilder2(scope).UseItems(elements, bounds).SetCancellation(cancellationToken)
			.Execute();
	}

	public FilterNode Run(SvgElement element, Canvas canvas)
	{
		return new PipelineBuilder2(scope).RunSingle(element, canvas);
	}

	internal static TrimmedBounds ResolveSource(PageSettings3 settings)
	{
		// Uses the background box if there is one, otherwise the header box, otherwise the paper
		// box.
		return TrimmedBounds.FromPageBox((settings.GetBackground() == null) ? ((settings.GetHeader() == null) ? settings.GetPaper() : settings.GetHeader()) : settings.GetBackground());
	}

	public ItemCollection16 Lookup(Element6 element)
	{
		if (element == null)
		{
			// A null element cannot be a dictionary key, so it goes straight to the latest result.
			return lastResult;
		}
		return collections.ContainsKey(element) ? collections[element] : lastResult;
	}

	public void Store(SvgElementNode node)
	{
		if (node == null)
		{
			return;
		}
		else if (!collections.ContainsKey((Element6)node.GetOwnerElement()))
		{
			collections.Add((Element6)node.GetOwnerElement(), (ItemCollection16)node);
		}
		else
		{
			collections[(Element6)node.GetOwnerElement()] = (ItemCollection16)node;
		}
	}
}
