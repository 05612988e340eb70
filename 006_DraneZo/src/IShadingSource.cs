/// <summary>
/// Exposes an inner gradient as an ITypedObject.
/// </summary>
internal interface IShadingSource {
ITypedObject GetInnerGradient();
}
