/*
 * Turns page events into progress reports, giving each page an equal share of 100 percent. Laying
 * out a page reaches 78% of its share, and finishing it reaches the full share. Handlers are
 * multicast delegates that are swapped with compare-exchange loops. Report skips repeated total
 * percentages and passes page-created counts to the percent handlers.
 */
using System;
using System.Threading;

internal sealed class ProgressTracker : IRecursiveVisitor {
	private readonly decimal percentPerPage;

	private readonly decimal layoutPercent;

	private readonly int pageCount;

	private LayerHost.RenderCallback progressHandler;

	private PercentHandler percentHandler;

	/// <summary>
	/// Starts at -1 so the first total is always reported.
	/// </summary>
	private int lastPercent = -1;

	/// <summary>
	/// One-based, and advanced only when a page finishes.
	/// </summary>
	private int currentPage = 1;

	/// <summary>
	/// Retries whenever another thread replaced the delegate between the read and the exchange, so
	/// a concurrent add or remove is never lost. The other three handler methods work the same way.
	/// </summary>
	protected internal void AddProgressHandler(LayerHost.RenderCallback handler) {
		LayerHost.RenderCallback current = progressHandler;
		LayerHost.RenderCallback previous;
		do {
			previous = current;
			LayerHost.RenderCallback combined = (LayerHost.RenderCallback)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref progressHandler, combined, previous);
		} while (current != previous);
	}

	protected internal void RemoveProgressHandler(LayerHost.RenderCallback handler) {
		LayerHost.RenderCallback current = progressHandler;
		LayerHost.RenderCallback previous;
		do {
			previous = current;
			LayerHost.RenderCallback remaining = (LayerHost.RenderCallback)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref progressHandler, remaining, previous);
		} while (current != previous);
	}

	internal void AddPercentHandler(PercentHandler handler) {
		PercentHandler current = percentHandler;
		PercentHandler previous;
		do {
			previous = current;
			PercentHandler combined = (PercentHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange(ref percentHandler, combined, previous);
		} while (current != previous);
	}

	internal void RemovePercentHandler(PercentHandler handler) {
		PercentHandler current = percentHandler;
		PercentHandler previous;
		do {
			previous = current;
			PercentHandler remaining = (PercentHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange(ref percentHandler, remaining, previous);
		} while (current != previous);
	}

	void IRecursiveVisitor.__nb8b1b685d5153caceda66d4f(PageEvent pageEvent)
	{
		OnPageEvent(pageEvent);
	}

	private void OnPageEvent(PageEvent pageEvent)
	{
		// With 4 pages, percentPerPage is 25 and layoutPercent is 19.5. For page 2, laying out
		// gives 44.5, which decimal Math.Round rounds to even, 44. Finishing that page gives 50.
		decimal pageStart = (decimal)(currentPage - 1) * percentPerPage;
		PageEvent.BreakKind kind = pageEvent.hbee();
		int percent;
		switch (kind)
		{
		// Other event kinds report nothing.
		default:
			return;
		case PageEvent.BreakKind.PageLaidOut:
		{
			percent = (int)Math.Round(pageStart + layoutPercent);
			Report(ProgressKind.PageCreated, currentPage, pageCount);
			Report(ProgressKind.Total, percent, 100);
			break;
		}
		case PageEvent.BreakKind.PageFinished:
		{
			percent = (int)Math.Round(pageStart + percentPerPage);
			Report(ProgressKind.PageSaved, currentPage, pageCount);
			Report(ProgressKind.Total, percent, 100);
			currentPage++;
			break;
		}
		}
	}

	private void Report(ProgressKind kind, int value, int total)
	{
		if (progressHandler != null)
		{
			if (kind == ProgressKind.Total)
			{
				// Drops a total equal to the last one sent.
				if (lastPercent == value)
				{
					return;
				}
				lastPercent = value;
			}
			// The kind, value and total travel in the Filters, Width and Height fields.
			var args = new ImageSettings2();
			args.Filters = kind;
			args.Width = value;
			args.Height = total;
			progressHandler?.Invoke(args);
		}
		// Percent handlers receive the page number, not a percentage. This happens whether or not
		// any progress handler is attached.
		if (kind == ProgressKind.PageCreated && percentHandler != null)
		{
			int page = value;
			percentHandler?.Invoke(page);
		}
	}

	private const decimal LayoutShare = 0.78m;

	internal ProgressTracker(int pageCount, LayerHost.RenderCallback handler)
	{
		// Rejects zero and negative counts, which also keeps the division below from dividing by
		// zero.
		if (pageCount <= 0)
		{
			throw new ApplicationException(StringTable5.Lookup(-845051426));
		}
		this.pageCount = pageCount;
		AddProgressHandler(handler);
		percentPerPage = 100m / (decimal)this.pageCount;
		layoutPercent = LayoutShare * percentPerPage;
	}

	internal delegate void PercentHandler(int value);
}
