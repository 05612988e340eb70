/// <summary>
/// Abstract lfk subtype with public Header (fek) and Footer (rtv) fields.
/// </summary>
internal abstract class PageElementBase : lfk
{
	public fek Header;

	public rtv Footer;
}
