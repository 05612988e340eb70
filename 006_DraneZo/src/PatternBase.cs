/// <summary>
/// Builds a shading at construction from the host's resource owner and every given argument,
/// storing it as the inner object and filling innerContext.
/// </summary>
internal abstract class PatternBase : PatternObject {
    protected PatternBase(AnnotationHost host, IDataProcessor colorSpace, IChildSource source, int type, int width, int height, double[] matrix, IColorSource colors, byte[] data, ShadingOptions options) {
        SetInner(FontFactory.CreateShading(host.GetResources().GetOwner(), colorSpace, source, type, width, height, colors, matrix, data, options, out innerContext));
    }
}
