/// <summary>
/// Contract that exposes a layout mode and a style sheet reference that can be set.
/// </summary>
internal interface IStyleHost
{
	FormEnumMapping.LayoutMode GetStyle();

	StyleSheetRef GetSheet();

	void SetSheet(StyleSheetRef sheet);
}
