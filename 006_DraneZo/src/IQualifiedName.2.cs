/// <summary>
/// Qualified name split into a local name and a prefix; GetOwnerDocument returns a FontPair.
/// </summary>
internal interface IQualifiedName
{
	string GetLocalName();
	string GetPrefix();
	FontPair GetOwnerDocument();
}
