/*
 * Page-level object that combines several context interfaces and yields its XImage.
 */
using DraneZo;

internal interface IImageSource : IPageObject, IOperatorInfo, IDocumentContext5, wp, IParagraphList {
XImage GetImage();
}
