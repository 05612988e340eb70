/*
 * Graphics node with settable parent and style, plus a list of readable-stream children.
 */
using System.Collections.Generic;

internal interface INode : IGraphicsFactory
{
	IResourceDictionary GetStyle();

	IPdfObject GetParent();

	List<IReadableStream> GetChildren();

	void SetParent(IPdfObject parent);

	void SetStyle(IResourceDictionary style);
}
