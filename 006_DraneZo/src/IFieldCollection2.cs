/// <summary>
/// Collection that enumerates string-keyed IPage entries. It also exposes a name, first and last
/// aaoz items, and a count returned as an INumericValue rather than an int.
/// </summary>
internal interface IFieldCollection2 : IPdfDictionary, IPage, IContentNode2, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPage>>, System.Collections.IEnumerable
{
	ILabeledText GetName();

	aaoz GetFirst();

	aaoz GetLast();

	INumericValue Count();
}
