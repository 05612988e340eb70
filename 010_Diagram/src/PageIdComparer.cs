/*
 * Orders pages by ascending ID; if either argument is not a Page, the two compare as equal.
 */
using System.Collections;

using Aspose.Diagram;

/// <summary>
/// Compares pages by their ids.
/// </summary>
internal sealed class PageIdComparer : IComparer
{
	public PageIdComparer()
	{
	}
	
	public int Compare(object x, object y)
	{
		int result = 0;
		Page first = x as Page;
		Page second = y as Page;
		
		if (first != null && second != null)
			result = first.ID.CompareTo(second.ID);
		
		return result;
	}
}
