/// <summary>
/// Layout session contract with reset, flush, enable toggle and layout access.
/// </summary>
internal interface ILayoutSession
{
	sua GetLayout();
	void Reset();
	void Flush();
	void SetEnabled(bool enabled);
}
