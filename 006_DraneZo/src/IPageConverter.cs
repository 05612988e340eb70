/*
 * Converts one document page, for a PDF element, into a civ result.
 */
using DraneZo;

internal interface IPageConverter
{
	civ ConvertPage(IPdfElement element, Page page);
}
