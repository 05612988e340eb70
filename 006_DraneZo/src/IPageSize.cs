/*
 * Gets and sets a page size as a SizeF.
 */
using System.Drawing;

internal interface IPageSize
{
	SizeF GetSize();

	void SetSize(SizeF size);
}
