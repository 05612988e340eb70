/// <summary>
/// Abstract tum subclass carrying public Header and Footer fields, of types loh and sel.
/// </summary>
internal abstract class HeaderFooterBase : tum
{
    public loh Header;
    public sel Footer;
}
