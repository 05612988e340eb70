/*
 * Combines several context contracts and yields an XImage.
 */
using DraneZo;

internal interface IImageSource : IBinding, IOperatorInfo, IPageContext2, tuy, szw
{
    XImage GetImage();
}
