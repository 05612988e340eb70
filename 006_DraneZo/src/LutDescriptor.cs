/// <summary>
/// Value kind whose name is always the fixed string "DCT".
/// </summary>
internal sealed class LutDescriptor : ValueKind3
{
    public override string GetName()
    {
        return "DCT";
    }
}
