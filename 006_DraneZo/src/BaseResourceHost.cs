/// <summary>
/// Abstract HostObject that implements three host interfaces; subclasses must supply GetResources,
/// which carries the SpecialName attribute.
/// </summary>
internal abstract class BaseResourceHost : HostObject, IAnnotationSource, IRenderHost, IContentHost
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources GetResources();
}
