/// <summary>
/// Resolves one node kind per method, mapping annotation, heading, list, setting, query, structural
/// and text-block nodes to visitable or view results, plus a context getter.
/// </summary>
internal interface IObjectResolver
{
	IVisitable ResolveA(AnnotationNode node);

	IVisitable ResolveB(HeadingNode node);

	IVisitable ResolveC(ListNode node);

	ILabeledSetting ResolveD(SettingNode node);

	IVisitableB ResolveE(QueryNode node);

	IStructuralView ResolveF(StructuralNode node);

	IVisitableC ResolveG(TextBlock block);

	IVisitableD GetContext();
}
