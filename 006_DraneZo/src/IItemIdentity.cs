/// <summary>
/// Holds a name and a list of long ids, both settable, along with an owner kind.
/// </summary>
internal interface IItemIdentity
{
	PdfObjectKind GetOwner();

	string GetName();

	void SetName(string name);

	System.Collections.Generic.List<long> GetIds();

	void SetIds(System.Collections.Generic.List<long> ids);
}
