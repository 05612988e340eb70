/*
 * Reports a jza format and processes content into a Glyph, taking a rotation and a
 * CancellationToken.
 */
using System.Threading;

[ElementKind(ApiLevel.Extended)]
internal interface IImageSource2
{
	jza GetFormat();

	Glyph Process(IResourceScope options, IPageRenderer2 location, float rotation, CancellationToken cancellationToken);
}
