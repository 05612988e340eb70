/// <summary>
/// Enumerable as pairs of string keys and IPdfObject values, and offers typed accessors for related
/// catalog, stream, array, name and reference objects.
/// </summary>
internal interface IPdfDictionary : BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
	ITextLabel GetRootObject();

	ICatalog GetCatalog();

	INumericValue2 GetSubDictionary();

	IStreamRef GetStreamObject();

	IArrayObject GetArray();

	INameObject GetNameObject();

	INumericValue2 GetParentDictionary();

	IReferenceObject GetReference();
}
