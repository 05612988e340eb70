/*
 * Contract for moving from a document node to its parent, neighbours, first child, root, path and
 * transform, and for cloning it either deeply or with a list of operators.
 */
using System.Collections.Generic;

internal interface IDocumentNode4
{
	ILayerNode GetFirstChild();

	IPathOperations GetPath();

	IGeometryBuilder2 GetPrevious();

	ITransformMatrix GetTransform();

	IGeometryBuilder GetNext();

	IHtmlNodeFactory GetParent();

	DocumentRoot GetRoot();

	IBuilderNode GetBuilder();

	ILayerNode Clone(bool deep);

	ILayerNode CloneWith(List<IOperatorWriter> operators);
}
