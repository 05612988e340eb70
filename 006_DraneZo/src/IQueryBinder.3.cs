/// <summary>
/// Binds to a value lookup, then finds one or all matches for an element, returning options and
/// default or per-element color spaces.
/// </summary>
internal interface IQueryBinder
{
	void Bind(IValueLookup lookup);

	IMatchResult FindOne(Element2 element);

	IMatchResult FindAll(Element2 element);

	Config.ConfigOptions GetOptions();

	IColorSpaceHolder GetDefault();

	IColorSpaceHolder GetColorSpace(Element2 element);
}
