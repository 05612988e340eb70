/// <summary>
/// Apply returns void, so it signals no result back to the caller.
/// </summary>
internal interface IStateApplier
{
    //
    // Instance methods
    //
    void Apply(RenderState p0);
}
