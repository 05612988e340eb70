/// <summary>
/// Applies styles to an element using a stack of layers.
/// </summary>
internal interface IStyleApplier
{
    void Apply(ElementBase element, ILayerStack layers);
}
