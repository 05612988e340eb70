/// <summary>
/// Adds a check to ObjectGraphWriter's object visit: a source type that BaseTypeProvider does not
/// treat as a base type must be accepted by at least one supplied converter, or the visit throws
/// before any base handling.
/// </summary>
internal sealed class RequiredDependencyValidator : ObjectGraphWriter
{
    private readonly System.Collections.Generic.IEnumerable<IConverterContext> converters;

    public RequiredDependencyValidator(System.Collections.Generic.IEnumerable<IConverterContext> converters, IAttributeResolver attributeResolver, ITypeResolver typeResolver, int depth, IEncoder encoder) : base(attributeResolver, typeResolver, depth, encoder)
    {
        this.converters = converters;
    }

    protected override void VisitObject<TContext>(IBindingInfo currentCell, IDispatcher<TContext> writer, TContext context, System.Collections.Generic.Stack<ObjectGraphWriter.TraversalFrame> pending)
    {
        // The converters sequence is enumerated on every visit; when it is empty only base types
        // pass.
        if (!BaseTypeProvider.IsBaseType(currentCell.GetSourceType()) && !System.Linq.Enumerable.Any<IConverterContext>(this.converters, (IConverterContext c) => c.CanConvert(currentCell.GetSourceType())))
        {
            throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1579419375), currentCell.GetSourceType()));
        }
        base.VisitObject<TContext>(currentCell, writer, context, pending);
    }
}
