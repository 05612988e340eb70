/// <summary>
/// Exposes the SVG rendering-intent type to script as six named numeric constants, with values 0
/// through 5 registered in order. It defines no properties or methods.
/// </summary>
internal sealed class RenderingIntentDescriptor : ElementBinding<Aspose.Html.Dom.Svg.SVGRenderingIntent>
{
    public RenderingIntentDescriptor(BindingContext context) : base(context)
    {
    }
    public override string GetEntityName() => StringTable.GetString(-880902015);
    protected override void DefineMembers(AttributeRegistry<Aspose.Html.Dom.Svg.SVGRenderingIntent>.Builder builder)
    {
        // Each value goes through WrapNumber as a double.
        builder.AddConstant(StringTable.GetString(-880901784), WrapNumber(0d));
        builder.AddConstant(StringTable.GetString(-880901815), WrapNumber(1d));
        builder.AddConstant(StringTable.GetString(-880901803), WrapNumber(2d));
        builder.AddConstant(StringTable.GetString(-880901833), WrapNumber(3d));
        builder.AddConstant(StringTable.GetString(-880901662), WrapNumber(4d));
        builder.AddConstant(StringTable.GetString(-880901692), WrapNumber(5d));
    }
}
