/// <summary>
/// Receives element styling calls, one per property kind, each aimed at an untyped target object.
/// Every call except Reset ends with an IImageInfo, and all but SetImage and Reset also take a
/// property name. Values arrive mostly as strings, so parsing and validation are left to the
/// implementer.
/// </summary>
internal interface IElementWriter : aati
{
	void SetStyle(object target, string name, TextStyle style, IImageInfo info);

	/// <summary>
	/// Font family and size come as strings and boldness as a flag, all in a single call.
	/// </summary>
	void SetFontStyle(object target, string name, string family, string size, bool bold, IImageInfo info);

	void SetStyleValue(object target, string name, TextStyle style, string value, IImageInfo info);

	/// <summary>
	/// SetVisibility and SetHidden each pair a string value with a bool.
	/// </summary>
	void SetVisibility(object target, string name, string value, bool visible, IImageInfo info);

	void SetText(object target, string name, string value, IImageInfo info);

	/// <summary>
	/// SetLink adds an external flag to the usual name and value.
	/// </summary>
	void SetLink(object target, string name, string value, bool external, IImageInfo info);

	void SetName(object target, string name, string value, IImageInfo info);

	void SetDescription(object target, string name, string value, IImageInfo info);

	/// <summary>
	/// SetImage takes only the target and the image info, with no name or value.
	/// </summary>
	void SetImage(object target, IImageInfo info);

	void SetColor(object target, string name, string value, IImageInfo info);

	void SetBorder(object target, string name, string value, IImageInfo info);

	/// <summary>
	/// SetWidth takes a TextStyle and a relative flag instead of a string value, unlike SetHeight.
	/// </summary>
	void SetWidth(object target, string name, TextStyle style, bool relative, IImageInfo info);

	/// <summary>
	/// SetMargin takes two strings plus a BoxMargin.
	/// </summary>
	void SetMargin(object target, string name, string first, string second, BoxMargin margin, IImageInfo info);

	void SetOffset(object target, string name, string value, IImageInfo info);

	/// <summary>
	/// SetOpacity, SetTitle, SetCaption and SetStroke take no value beyond the name and the image
	/// info.
	/// </summary>
	void SetOpacity(object target, string name, IImageInfo info);

	void SetShape(object target, string name, ShapeKind shape, IImageInfo info);

	void SetAlignment(object target, string name, string horizontal, string vertical, IImageInfo info);

	void SetPadding(object target, string name, string value, IImageInfo info);

	void SetSpacing(object target, string name, string value, IImageInfo info);

	void SetHeight(object target, string name, string value, IImageInfo info);

	void SetAnchor(object target, string name, string value, IImageInfo info);

	void SetHidden(object target, string name, string value, bool hidden, IImageInfo info);

	void SetTitle(object target, string name, IImageInfo info);

	void SetCaption(object target, string name, IImageInfo info);

	/// <summary>
	/// Reset takes only the target object.
	/// </summary>
	void Reset(object target);

	void SetFill(object target, string name, TextStyle style, IImageInfo info);

	void SetStroke(object target, string name, IImageInfo info);
}
