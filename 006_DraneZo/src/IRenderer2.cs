/*
 * Renders an ImageAsset with a BoundsSource over a list of ElementNode2 nodes.
 */
using System.Collections.Generic;

internal interface IRenderer2
{
	void Render(ImageAsset p0, BoundsSource p1, List<ElementNode2> p2);
}
