/// <summary>
/// Content returns a plain object, while SetContent accepts only an IObserver.
/// </summary>
internal interface Holder
{
	object Content();

	void SetContent(IObserver p0);
}
