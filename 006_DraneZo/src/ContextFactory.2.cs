/// <summary>
/// Base class for factories that build an lsq from an Element2.
/// </summary>
internal abstract class ContextFactory
{
    internal abstract lsq CreateContext(Element2 p0);
}
