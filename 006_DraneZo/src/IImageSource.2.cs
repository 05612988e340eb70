/*
 * Combines five resource-related interfaces and adds access to an XImage.
 */
using DraneZo;

internal interface IImageSource : IStyleSource, IOperatorInfo, IPdfPageSource, IResourceOwner, IResourceCollection2
{
	XImage Image();
}
