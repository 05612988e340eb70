/// <summary>
/// Page information combining text metadata (title, label, keywords, author) with integer metrics
/// that are each looked up by a UTF-32 code point.
/// </summary>
internal interface IPageInfo
{
	string Title();

	string PageLabel();

	System.Collections.Generic.List<string> Keywords();

	string Author();

	gdj Resources();

	int GetRotation(int utf32Code);

	int GetWidth(int utf32Code);

	int GetHeight(int utf32Code);

	int GetMarginLeft(int utf32Code);

	int GetMarginTop(int utf32Code);

	int GetExtent(int utf32Code);

	int GetCropY(int utf32Code);

	/// <summary>
	/// Takes a proposed size as well as the code point, so the result can depend on both.
	/// </summary>
	int GetPixelSize(int utf32Code, int proposed);

	int[] GetBoxValues();

	bool IsEnabled();

	/// <summary>
	/// Returns a two-level map from int to a map of int to int.
	/// </summary>
	System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetNestedMap();
}
