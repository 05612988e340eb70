/*
 * Graphics factory with getters for builders, a pen and a layer node. It creates layer nodes from
 * a bool, or group nodes from a list of IReadableStream.
 */
using System.Collections.Generic;

internal interface IGraphicsFactory
{
	INode GetLayer();

	IPathBuilder6 GetCanvas();

	IMatrixBuilder GetCursor();

	IPathBuilder GetContext();

	IPathBuilder7 GetBuilder();

	IStyleBuilder GetPen();

	IImageStreamSource GetFont();

	IPathBuilder8 GetFormat();

	INode CreateLayer(bool p0);

	INode CreateGroup(List<IReadableStream> p0);
}
