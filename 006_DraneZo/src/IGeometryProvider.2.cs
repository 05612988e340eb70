/// <summary>
/// Value reader with counted hkl items, named registration and a qmx query.
/// </summary>
internal interface IGeometryProvider : IValueReader2
{
	int GetCount();

	void Register(string name, string type, string value, kga entry);

	hkl GetItem(int index);

	qmx<object> Query(bool description);
}
