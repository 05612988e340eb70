/// <summary>
/// Abstract resolver building an IPropertySet from compression and shape factories and a
/// ResolveContext.
/// </summary>
abstract class ResolverBase
{
    internal abstract IPropertySet Resolve(ICompressionFactory compression, IShapeFactory shapes, ResolveContext context);
}
