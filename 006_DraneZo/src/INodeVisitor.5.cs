/// <summary>
/// Visits a geometry transform together with a FlagContainer.
/// </summary>
internal interface INodeVisitor
{
	void VisitNode(IGeometryTransform A_0, FlagContainer A_1);
}
