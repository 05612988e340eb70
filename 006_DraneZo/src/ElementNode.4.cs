/// <summary>
/// Visitable node that creates a clv from a factory and transformer, exposes its parent, and gets
/// or replaces a transformer list.
/// </summary>
interface ElementNode : IVisitable
{
    clv Create(IElementFactory p0, IValueTransformer p1);
    ElementNode Parent();
    System.Collections.Generic.List<IValueTransformer> Layers();
    void Layers(System.Collections.Generic.List<IValueTransformer> p0);
}
