/// <summary>
/// Error sink that receives render calls for elements; each call passes the owning object first
/// and, except in RenderEmpty, an IElementInfo last. The variants differ in what else they carry: a
/// name with a string value, an aye content object, a tag string, a bool flag, an aaw style or an
/// avq mode.
/// </summary>
internal interface IRenderSink : IErrorSink
{
	/// <summary>
	/// Passes its content as aye rather than as a string; RenderWithTag, RenderToggle and
	/// RenderElement share this shape.
	/// </summary>
	void Render(object owner, string name, aye content, IElementInfo info);

	/// <summary>
	/// Carries the most arguments of any variant: name, value, tag and flag together.
	/// </summary>
	void RenderFull(object owner, string name, string value, string tag, bool flag, IElementInfo info);

	void RenderWithTag(object owner, string name, aye content, string tag, IElementInfo info);

	void RenderFlagged(object owner, string name, string value, bool flag, IElementInfo info);

	void RenderPair(object owner, string name, string value, IElementInfo info);

	void RenderOptional(object owner, string name, string value, bool flag, IElementInfo info);

	void RenderValue(object owner, string name, string value, IElementInfo info);

	void RenderSpan(object owner, string name, string value, IElementInfo info);

	/// <summary>
	/// Passes neither a name nor a value, only the owner and the element info.
	/// </summary>
	void RenderObject(object owner, IElementInfo info);

	void RenderSlot(object owner, string name, string value, IElementInfo info);

	void RenderGroup(object owner, string name, string value, IElementInfo info);

	void RenderToggle(object owner, string name, aye content, bool flag, IElementInfo info);

	void RenderMode(object owner, string name, string value, string tag, avq mode, IElementInfo info);

	void RenderLabel(object owner, string name, string value, IElementInfo info);

	/// <summary>
	/// Passes bare text with no name attached.
	/// </summary>
	void RenderText(object owner, string text, IElementInfo info);

	void RenderStyle(object owner, string name, aaw style, IElementInfo info);

	void RenderTitle(object owner, string name, string value, string tag, IElementInfo info);

	void RenderHeader(object owner, string name, string value, IElementInfo info);

	void RenderFooter(object owner, string name, string value, IElementInfo info);

	void RenderBody(object owner, string name, string value, IElementInfo info);

	void RenderCell(object owner, string name, string value, IElementInfo info);

	void RenderCheck(object owner, string name, string value, bool flag, IElementInfo info);

	/// <summary>
	/// RenderIcon, RenderImage and RenderLink carry a name but no value.
	/// </summary>
	void RenderIcon(object owner, string name, IElementInfo info);

	void RenderImage(object owner, string name, IElementInfo info);

	/// <summary>
	/// Passes only the owner, with no element info.
	/// </summary>
	void RenderEmpty(object owner);

	void RenderElement(object owner, string name, aye content, IElementInfo info);

	void RenderLink(object owner, string name, IElementInfo info);
}
