/// <summary>
/// Returns ShadingKind.Boolean as the result kind on every call.
/// </summary>
internal sealed class DefaultKindProvider : ShadingKindProvider
{
    internal override ShadingKind ResultKind()
    {
        return ShadingKind.Boolean;
    }
}
