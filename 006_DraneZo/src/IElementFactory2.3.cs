/// <summary>
/// Creates font metrics from options or from size and paper size, returns defaults, parses value
/// arrays, and applies clip and dash to render settings.
/// </summary>
internal interface IElementFactory2
{
	IFontMetrics Create(IOptionsHolder options, IRenderSettings settings);
	IFontMetrics Create(float size, PaperSize paperSize, IRenderSettings settings);
	IFontMetrics Create(float size, PaperSize paperSize, IRenderSettings settings, kjb extra);
	IBlobParser GetDefaults();
	IElementRegistry Parse(string[] values, bool strict);
	IRenderSettings Apply(IRenderSettings settings, ClipShape clip, DashPattern dash, cle extra);
}
