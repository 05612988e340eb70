/// <summary>
/// Creates a shading from a color, a context and a float, and can report a size through TryGetSize.
/// </summary>
internal interface IShadingProvider {
ITypedObject CreateShading(System.Drawing.Color p0, IRenderContext3 p1, float p2);
bool TryGetSize(out System.Drawing.SizeF p0);
}
