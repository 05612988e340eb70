/*
 * COM-visible page margins where top and bottom use type wml while left and right use gdz, so the
 * two pairs are not interchangeable.
 */
using System.Runtime.InteropServices;

[qgm((lff)3)]
[ComVisible(true)]
internal interface IPageMargins
{
	wml GetTop();

	void SetTop(wml value);

	wml GetBottom();

	void SetBottom(wml value);

	gdz GetLeft();

	void SetLeft(gdz value);

	gdz GetRight();

	void SetRight(gdz value);
}
