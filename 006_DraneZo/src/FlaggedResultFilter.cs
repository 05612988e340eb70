/// <summary>
/// Runs the base range filter, then, when the result is a DualSurfaceState, sets its secondary
/// surface entry for an interned key to false.
/// </summary>
internal sealed class FlaggedResultFilter : RangeFilter2
{
    public override Value2 Filter(ParseContext context)
    {
        Value2 result = base.Filter(context);
        if (result != null)
        {
            if ((object)result is DualSurfaceState state)
            {
                state.SetSecondarySurface(InternedKey.Create(118, StringDecoder2.DecodeString(1579517784)), false);
            }
        }
        return result;
    }
}
