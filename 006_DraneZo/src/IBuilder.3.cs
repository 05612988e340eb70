/// <summary>
/// Builds from a source with a context and options, and can clone itself.
/// </summary>
internal interface IBuilder
{
    void Build(jhw source, giu context, owf options);
    IBuilder Clone();
}
