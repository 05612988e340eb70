/// <summary>
/// Map from mct keys to vbe values with lookup, a containment test, assignment and access to an xdw
/// map.
/// </summary>
interface IPropertyMap
{
	xdw GetMap();

	void SetValue(mct p0, vbe p1);

	bool ContainsKey(mct p0);

	vbe GetValue(mct p0);
}
