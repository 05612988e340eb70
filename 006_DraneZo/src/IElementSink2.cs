/// <summary>
/// Visitor-style contract with seven methods, each taking one distinct element type, among them
/// GroupNode and ChildItem2.
/// </summary>
internal interface IElementSink2
{
	void VisitNvr(GroupNode element);

	void VisitUtc(utc element);

	void VisitRso(ChildItem2 element);

	void VisitJqe(jqe element);

	void VisitVsh(vsh element);

	void VisitYa(ya element);

	void VisitAbcc(abcc element);
}
