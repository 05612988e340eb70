/// <summary>
/// Cache slot contract: check whether it is valid, read the stored object, or mark it invalid.
/// </summary>
internal interface ICacheEntry
{
	bool IsValid();

	object GetValue();

	void Invalidate();
}
