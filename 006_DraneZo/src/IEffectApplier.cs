/// <summary>
/// Three operations that each take the same zvg target and rlo effect: prepare, apply, and apply
/// all.
/// </summary>
internal interface IEffectApplier
{
    void Prepare(zvg target, rlo effect);
    void ApplyTo(zvg target, rlo effect);
    void ApplyAll(zvg target, rlo effect);
}
