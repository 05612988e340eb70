/// <summary>
/// Filter-stage state with enabled and active flags, PdfToken options, and entries of type
/// IDocumentSource reached first, last or by index.
/// </summary>
internal interface IFilterState
{
	int GetStage();

	bool IsEnabled();

	void SetEnabled(bool enabled);

	bool IsActive();

	void SetActive(bool active);

	PdfToken GetOptions();

	void SetOptions(PdfToken options);

	void AddEntry(IDocumentSource entry);

	IDocumentSource GetFirstEntry();

	IDocumentSource GetLastEntry();

	IDocumentSource GetEntry(int index);

	void Reset();

	/// <summary>
	/// Clone returns a new IFilterState, while CopyFrom takes another instance and returns nothing.
	/// </summary>
	IFilterState Clone();

	void CopyFrom(IFilterState other);
}
