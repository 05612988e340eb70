/// <summary>
/// XMP field list bound to an XML node, adding an slw selection, XmpValue export and named entries.
/// </summary>
interface IXmpCollection : IXmpFieldProvider, IXmlNodeHolder, IElementList
{
	slw GetSelection();

	void SetSelection(slw p0);

	DraneZo.XmpValue[] GetXmpValues();

	void AddName(string p0);
}
