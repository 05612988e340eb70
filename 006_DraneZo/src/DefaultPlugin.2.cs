/// <summary>
/// Config element registered under the section name "VerticalLayout"; Clone returns a fresh
/// instance, and it declares two other sections as its dependencies.
/// </summary>
internal sealed class DefaultPlugin : BaseElement2
{
	internal override ConfigNode2 Clone()
	{
		return new DefaultPlugin();
	}

	internal static string SectionName()
	{
		return "VerticalLayout";
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return SectionName();
	}

	internal override string[] Dependencies()
	{
		return new string[] {
			NameProvider6.gbfd(),
			KeyProvider2.goky()
		};
	}
}
