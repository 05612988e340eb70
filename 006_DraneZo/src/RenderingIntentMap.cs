/*
 * Registers six numeric constants, valued 0 through 5 in order, for SVGRenderingIntent, plus its
 * registry name; it defines no properties or methods.
 */
using Aspose.Html.Dom.Svg;


internal sealed class RenderingIntentMap : BindingBase<Aspose.Html.Dom.Svg.SVGRenderingIntent>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetRegistryName()
	{
		return StringTable.xmn(-74639626);
	}

	protected override void RegisterMappings(BindingContext<Aspose.Html.Dom.Svg.SVGRenderingIntent>.PropertyBuilder a)
	{
		// Values reach bokn as doubles.
		a.fazj(StringTable.xmn(-74639841), bokn(0d));
		a.fazj(StringTable.xmn(-74639810), bokn(1d));
		a.fazj(StringTable.xmn(-74639782), bokn(2d));
		a.fazj(StringTable.xmn(-74639752), bokn(3d));
		a.fazj(StringTable.xmn(-74643051), bokn(4d));
		a.fazj(StringTable.xmn(-74643029), bokn(5d));
	}
}
