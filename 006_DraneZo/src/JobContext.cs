/*
 * Holds job page settings: width, height, total page count and the current and last page.
 * LoadSettings fills these from the cqmi map, and ApplyPage passes a page number to the attached
 * page source.
 */
using System;

internal sealed class JobContext : ActionBase3
{
	public int totalPages;

	public bru pageSource;

	public int currentPage;

	public int lastPage;

	public int width;

	public int height;

	public bool initialized;

	public JobContext(ActionBase3 structuralElement, AttributeMap logger, string baseUri)
		: base(structuralElement, logger, baseUri)
	{
		initialized = false;
	}

	public override void Process()
	{
		// Processing is delegated to cqmx, with this instance passed in.
		cqmx(this);
	}

	public override void SetTarget(ChangeArgs args)
	{
		cqmt = args;
	}

	public void SetCurrentPage(int pageIndex)
	{
		currentPage = pageIndex;
	}

	public void SetLastPage(int pageNumber)
	{
		lastPage = pageNumber;
	}

	public int GetWidth()
	{
		return width;
	}

	public int GetLastPage()
	{
		return lastPage;
	}

	public int GetTotalPages()
	{
		return totalPages;
	}

	public override string GetTitle()
	{
		return StringTable5.Lookup(-844726377);
	}

	public int GetHeight()
	{
		return height;
	}

	public void LoadSettings(ChangeArgs args)
	{
		// Each value is read by key and converted with Convert.ToInt32; a null value converts to
		// 0.
		width = Convert.ToInt32(cqmi[StringTable5.Lookup(-844726364)]);
		height = Convert.ToInt32(cqmi[StringTable5.Lookup(-844676768)]);
		totalPages = Convert.ToInt32(cqmi[StringTable5.Lookup(-844726352)]);
		// The last page starts equal to the total, so the range covers every page until
		// SetLastPage narrows it.
		lastPage = totalPages;
		initialized = true;
	}

	public void ApplyPage(int pageNumber)
	{
		// With no page source attached this does nothing; otherwise the page number goes to two
		// page-source calls, in this order.
		if (pageSource != null)
		{
			pageSource.__nfb23779d0fe3efef2212ef29(pageNumber);
			pageSource.__n1e4de32a8a2bcdabe418e9c6(pageNumber);
		}
	}
}
