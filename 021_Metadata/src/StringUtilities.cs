/// <summary>
/// Appends a string-table suffix to text and unwraps value holders. Arrays come back as arrays of
/// each element's Value, with null or empty input giving null; a single null holder gives null.
/// </summary>
internal static class StringUtilities
{
	public static string AppendSuffix(string xmpMetadata)
	{
		string metadata = xmpMetadata;
		return metadata + StringTable.GetTagName(-510287096);
	}
	public static T[] UnwrapAll<T>(IValueHolder<T>[] t)
	{
		if (t is null || t.Length == 0)
		{
			return null;
		}

		var arr = new T[t.Length];
		for (int i = 0; i < t.Length; i++)
		{
			arr[i] = t[i].Value;
		}
		return arr;
	}
	public static T UnwrapOrDefault<T>(IValueHolder<T> xv) where T : class
	{
		return xv is null ? null : xv.Value;
	}
	public static T? UnwrapNullable<T>(IValueHolder<T> xv) where T : struct
	{
		return xv is null ? null : (T?)xv.Value;
	}
}
