/// <summary>
/// A table descriptor whose container kind is always the tensor-product patch mesh shading type.
/// </summary>
internal sealed class KindProvider:TableDescriptor{internal override ShadingType2 GetContainerKind(){return ShadingType2.TensorProductPatchMesh;}
}
