/// <summary>
/// Indexed resource collections with an empty check, a float-position lookup returning both index
/// and item, per-index widths and float scaling.
/// </summary>
internal interface IMeasurable
{bool IsEmpty();
	IResourceCollection GetItem(int p0);
	System.Tuple<int, IResourceCollection> FindItem(float p0);
	float GetWidth(int p0);
	float Scale(float p0);
}
