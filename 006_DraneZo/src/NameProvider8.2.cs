/// <summary>
/// Config node with no settings of its own. CreateNew returns a fresh instance, its name is a
/// looked-up string, and it depends on one type name from NullTypeDescriptor.
/// </summary>
internal sealed class NameProvider8 : BaseElement2
{
	internal override ConfigNode2 CreateNew()
	{
		return new NameProvider8();
	}

	internal static string GetDisplayName()
	{
		return StringTable5.Lookup(-844424596);
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetDisplayName();
	}

	internal override string[] GetDependencies()
	{
		return new string[1] { NullTypeDescriptor.TypeName() };
	}
}
