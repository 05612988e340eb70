/// <summary>
/// Attribute-style list over lep nodes with an owner element, an item array and a string-based Add.
/// </summary>
internal interface IElementList : lep, IXmlNodeAdapter, IAttributeList, System.Collections.Generic.IEnumerable<lep>, System.Collections.IEnumerable {
	// Метаданные: Методы
	jqc GetOwnerElement();
	void SetOwnerElement(jqc p0);
	qcd[] GetItems();
	void Add(string p0);
}
