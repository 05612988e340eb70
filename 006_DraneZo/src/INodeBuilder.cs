/*
 * Renders an image asset into bounds with image data, and clones itself.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface INodeBuilder
{
void Render(ImageAsset asset, BoundsSource bounds, ImageData2 data);
INodeBuilder Clone();
}
