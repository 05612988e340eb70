/// <summary>
/// A shading whose kind is always the tensor-product patch kind.
/// </summary>
internal sealed class TensorPatchShading : Shading
{
	internal override ShadingKind Kind
	{
		get { return ShadingKind.TensorProductPatch; }
	}
}
