/// <summary>
/// Abstract base that pairs the id passed to RangeBase with a name fixed at construction.
/// </summary>
internal abstract class NamedObject : RangeBase
{
	protected readonly string name;

	internal NamedObject(long id, string objectName)
		: base(id)
	{
		name = objectName;
	}

	public string GetName()
	{
		return name;
	}
}
