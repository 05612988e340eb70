/// <summary>
/// Abstract class over vp that re-declares FindIndexByName and ApplyValue as abstract overrides, so
/// every concrete subclass must implement both.
/// </summary>
internal abstract class ValueLookupBase : vp
{
    public abstract override int FindIndexByName(string p0);

    public abstract override void ApplyValue(DrawContext p0);
}
