/// <summary>
/// A descriptor whose container kind is always ShadingType2.CoonsPatchMesh.
/// </summary>
internal sealed class TypeCodeProvider : TableDescriptor
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override ShadingType2 GetContainerKind()
    {
        return ShadingType2.CoonsPatchMesh;
    }
}
