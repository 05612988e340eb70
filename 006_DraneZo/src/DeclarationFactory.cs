/// <summary>
/// Builds a StyleSheetParser from a StyleEngine. A missing Element6 is passed as null and a missing
/// UrlResolver is taken from the engine's GetEnvironment, and every overload ends in the
/// three-argument one.
/// </summary>
internal sealed class DeclarationFactory
{
	public StyleSheetParser Create(StyleEngine file)
	{
		return Create(file, (Element6)null, file.GetEnvironment());
	}

	public StyleSheetParser Create(StyleEngine file, Element6 refe)
	{
		return Create(file, refe, file.GetEnvironment());
	}

	public StyleSheetParser Create(StyleEngine file, UrlResolver rect)
	{
		return Create(file, null, rect);
	}

	public StyleSheetParser Create(StyleEngine file, Element6 refe, UrlResolver rect)
	{
		return new StyleSheetParser(file, rect, refe);
	}
}
