/// <summary>
/// Accepts declared rules, either a uce rule or a CSS font-face rule.
/// </summary>
internal interface IDeclarationSink
{
	void Declare(uce rule);

	void Declare(ICssFontFaceRule rule);
}
