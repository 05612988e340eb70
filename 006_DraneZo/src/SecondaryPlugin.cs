/// <summary>
/// Config element registered under the section name "Height"; Clone returns a fresh instance, and
/// it depends on one other section.
/// </summary>
internal sealed class SecondaryPlugin : BaseElement2
{
	internal override ConfigNode2 Clone()
	{
		return new SecondaryPlugin();
	}

	internal static string SectionName()
	{
		return "Height";
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return SectionName();
	}

	internal override string[] Dependencies()
	{
		return new string[] {
			zok.gosc()
		};
	}
}
