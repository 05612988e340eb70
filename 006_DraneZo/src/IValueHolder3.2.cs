/*
 * Document object exposing an untyped value through a get and set pair.
 */
#pragma warning disable 1591
internal interface IValueHolder3 : IDocumentObject
{
	object GetValue();
	void SetValue(object value);
}
