/// <summary>
/// Builds an emitter from a source, with the flags deciding what is shared. Locked keeps the source
/// origin, and otherwise a new point is made from its coordinates. Hidden shares the source
/// particles, and otherwise a new group copies their enabled state only when locked. Dirty copies
/// scale, and otherwise scale is zero. Velocity is always copied.
/// </summary>
internal sealed class StateSnapshot : Emitter2
{
    public StateSnapshot(EmitterBase2 source, ContentFlags flags)
    {
        ValidationHelpers.ThrowIfNull(source, StringDecoder2.GetString(1580727387));
        ValidationHelpers.ThrowIfNull(flags, StringDecoder2.GetString(1579507048));

        FloatPoint2 sourceOrigin = source.Origin;
        this.origin = flags.GetIsLocked() ? sourceOrigin : new FloatPoint2(sourceOrigin.X, sourceOrigin.Y);
        this.particles = flags.GetIsHidden() ? source.Particles : new LayoutGroup();
        if (!flags.GetIsHidden() && flags.GetIsLocked())
            this.particles.SetEnabled(source.Particles.IsEnabled());
        this.scale = flags.GetIsDirty() ? source.Scale : 0f;
        this.velocity = source.Velocity;
    }
}
