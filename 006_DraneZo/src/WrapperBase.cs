/// <summary>
/// Keeps the resource given to the SyntaxHandler base as a typed field.
/// </summary>
internal abstract class WrapperBase<TResource>: SyntaxHandler where TResource: FillableResource {

    internal readonly TResource resource;

    protected WrapperBase(TResource resource): base (resource) {
        this.resource = resource;
    }
}
