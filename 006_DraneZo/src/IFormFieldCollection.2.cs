/// <summary>
/// String-keyed collection of IPage entries that also exposes numbered accessors for numeric
/// values, toggles, vector data, items and page lists, plus Reset. Because the accessors are
/// numbered rather than named, callers can tell them apart only by number and return type, so a
/// caller must pick the exact numbered member it needs.
/// </summary>
internal interface IFormFieldCollection : IPdfDictionary, IPage, IContentNode2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPage>>, System.Collections.IEnumerable
{
	INumericValue GetNumber1();

	INumericValue GetNumber2();

	INumericValue GetNumber3();

	INumericValue GetNumber4();

	IPageList Buttons();

	ILabeledText GetLabel();

	IToggleable4 GetToggle1();

	INumericValue GetNumber5();

	IPageList GetList();

	IVectorData GetVectorData1();

	IPage GetItem1();

	IVectorData GetVectorData2();

	IPage GetItem2();

	IPage GetItem3();

	IPage GetItem4();

	IPage GetItem5();

	INumericValue GetNumber6();

	INumericValue GetNumber7();

	IToggleable4 GetToggle2();

	IPage GetItem6();

	IPage GetItem7();

	INumericValue GetNumber8();

	INumericValue GetNumber9();

	IToggleable4 GetToggle3();

	IToggleable4 GetToggle4();

	void Reset();
}
