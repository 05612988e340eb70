/// <summary>
/// Layer state with a priority, active and locked flags, a PdfObjectType pattern, and chunk sources
/// read as primary, secondary or by index. Only the primary source has a setter. A layer can also
/// be cleared, duplicated or merged with another layer.
/// </summary>
internal interface ILayerState
{
	int Priority();

	bool GetActive();

	void SetActive(bool active);

	bool GetLocked();

	void SetLocked(bool locked);

	PdfObjectType GetPattern();

	void SetPattern(PdfObjectType pattern);

	void SetPrimary(IChunkSource source);

	IChunkSource GetPrimary();

	IChunkSource GetSecondary();

	IChunkSource GetAt(int index);

	void Clear();

	ILayerState Duplicate();

	void Merge(ILayerState other);
}
