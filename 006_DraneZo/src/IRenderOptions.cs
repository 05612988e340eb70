/// <summary>
/// Element context with a resource cache, a comparer and a settable theme string.
/// </summary>
internal interface IRenderOptions : IElementContext
{
	ResourceCache GetCache();

	IComparerBase GetComparer();

	string GetTheme();

	void SetTheme(string theme);
}
