/// <summary>
/// Form node combining kak and IPage, with getters for numbers, bounds, kids, resources, several
/// dictionaries, a timed session, a cursor value and a title. Five getters all return
/// IPdfDictionary, so the return type alone does not tell them apart.
/// </summary>
internal interface IFormNode : kak, IPage
{
	INumericValue GetNumber();

	IBoundedValues GetBounds();

	IPageList GetKids();

	IMultiStyleMap Resources();

	IPdfDictionary GetDictionary2();

	IPdfDictionary GetAdditionalDictionary();

	IDictionaryResource GetResource2();

	IPdfDictionary GetDictionary4();

	ITimedSession GetSession();

	INumericValue Cursor();

	INumericValue GetNumber3();

	IPdfDictionary GetExtraDictionary();

	IPdfDictionary GetOptionalDictionary();

	ILabeledText Title();
}
