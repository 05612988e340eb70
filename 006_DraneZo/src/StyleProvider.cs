/// <summary>
/// Config node whose getters each look up one item by a fixed key and cast its fpeg() value to the
/// return type. There are two ValueParser types, seven floats, one int and three strings. The float
/// and int casts unbox, so a value stored as another numeric type, such as a double read as float,
/// throws InvalidCastException. The string casts also throw on a non-string value but pass null
/// through. CreateNew returns a fresh instance, the node's name comes from GetCategoryName, and it
/// declares a single dependency taken from Labels.giem().
/// </summary>
internal sealed class StyleProvider : BaseElement2
{
	internal override ConfigNode2 CreateNew()
	{
		return new StyleProvider();
	}

	internal static string GetCategoryName()
	{
		return StringTable5.Lookup(-845139574);
	}

	internal ValueParser.TextAlignment2 GetStyleBrush()
	{
		ValueParser.TextAlignment2 result = (ValueParser.TextAlignment2)FindItem(StringTable5.Lookup(-844419877)).fpeg();
		return result;
	}

	internal ValueParser.VerticalAlignment2 GetStylePen()
	{
		ValueParser.VerticalAlignment2 result = (ValueParser.VerticalAlignment2)FindItem(StringTable5.Lookup(-844722615)).fpeg();
		return result;
	}

	internal float GetLineSpacing()
	{
		float result = (float)FindItem(StringTable5.Lookup(-845009027)).fpeg();
		return result;
	}

	internal float GetFontSize()
	{
		float result = (float)FindItem(StringTable5.Lookup(-845009002)).fpeg();
		return result;
	}

	internal float GetPadding()
	{
		float result = (float)FindItem(StringTable5.Lookup(-845008917)).fpeg();
		return result;
	}

	internal int GetBorderWidth()
	{
		int result = (int)FindItem(StringTable5.Lookup(-844724796)).fpeg();
		return result;
	}

	internal string GetFontFamily()
	{
		string result = (string)FindItem(StringTable5.Lookup(-844736011)).fpeg();
		return result;
	}

	internal float GetMarginTop()
	{
		float result = (float)FindItem(StringTable5.Lookup(-844419858)).fpeg();
		return result;
	}

	internal float GetMarginLeft()
	{
		float result = (float)FindItem(StringTable5.Lookup(-844419844)).fpeg();
		return result;
	}

	internal float GetTextScale()
	{
		float result = (float)FindItem(StringTable5.Lookup(-844419957)).fpeg();
		return result;
	}

	internal string GetLabelText()
	{
		string result = (string)FindItem(StringTable5.Lookup(-844419942)).fpeg();
		return result;
	}

	internal string GetTitleText()
	{
		string result = (string)FindItem(StringTable5.Lookup(-844419927)).fpeg();
		return result;
	}

	internal float GetOpacityLevel()
	{
		float result = (float)FindItem(StringTable5.Lookup(-845010556)).fpeg();
		return result;
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetCategoryName();
	}

	internal override string[] GetDependencies()
	{
		return new string[1] { Labels.giem() };
	}
}
