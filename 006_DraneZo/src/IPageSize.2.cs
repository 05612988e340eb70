/*
 * Gets and sets a page size as a floating-point SizeF.
 */
using System.Drawing;

internal interface IPageSize
{
	SizeF GetSize();

	void SetSize(SizeF size);
}
