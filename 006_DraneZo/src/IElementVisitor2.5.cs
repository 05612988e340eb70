/// <summary>
/// Callback contract for walking a document model: Enter and Exit bracket the DocumentModel,
/// EnterBdx/ExitBdx bracket a TextSection and EnterMyy/ExitMyy bracket a TextRun2, while the Visit
/// methods receive single items, collections and named values; EndVisit and Finish are separate
/// closing calls.
/// </summary>
internal interface IElementVisitor2 : IValueAccessor
{
	void Enter(DocumentModel model);

	void Exit(DocumentModel model);

	void VisitLar(lar item);

	void VisitJlk(ScriptObject item);

	void ApplyValue(object value);

	void VisitFml(TextFragment2 fragment);

	void VisitObject(object value);

	void RegisterCollection(object owner, ArgumentList<object> items);

	void VisitCollection(ArgumentList<object> items);

	void VisitVrs(vrs item);

	void VisitJjg(jjg item);

	void VisitJjt(PageLayout2 layout);

	void VisitBlz(TextColumn column);

	void VisitGqbWithFlag(TextBlock block, object value, bool flag);

	void EndVisit();

	void VisitCollectionItems(ArgumentList<object> items);

	void VisitNamedValue(string name, object value);

	void EnterBdx(TextSection section);

	void ExitBdx(TextSection section);

	void VisitGqc(gqc item);

	void EnterMyy(TextRun2 run);

	void ExitMyy(TextRun2 run);

	void VisitGqbWithValue(TextBlock block, object value);

	void Finish();
}
