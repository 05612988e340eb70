/// <summary>
/// Filter that matches every metadata source without inspecting it.
/// </summary>
internal sealed class AcceptAllFilter : FilterBase2 {
    public override bool Matches(IMetadataSource source) {
        return true;
    }
}
