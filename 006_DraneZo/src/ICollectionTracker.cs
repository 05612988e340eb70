/// <summary>
/// Tracks IOwnedResource items, with an owned flag on Track, and supports untrack, replace and
/// clear.
/// </summary>
internal interface ICollectionTracker
{
	void Track(IOwnedResource resource, bool owned);

	void Untrack(IOwnedResource resource);

	void Replace(IOwnedResource resource);

	void Clear();
}
