/// <summary>
/// Both overrides forward to Build; the overload without a scope passes null in its place.
/// </summary>
internal sealed class ColorTransformBuilder : ObjectBuilder<IColorBase>
{
   protected override IColorBase CreateTransform(IResourceScope scope, IPageContext page, string name)
   {
       return this.Build((scope), (page), name);
   }
   protected override IColorBase CreateTransform(IPageContext page, string name)
   {
       return this.Build((null), (page), name);
   }
}
