/// <summary>
/// Extends lcl with setters for hyperlink, action and tooltip, plus Clear.
/// </summary>
internal interface IHyperlinkSink : lcl
{
	void SetHyperlink(keg hyperlink);

	void SetAction(zyf action);

	void SetTooltip(dkz tooltip);

	void Clear();
}
