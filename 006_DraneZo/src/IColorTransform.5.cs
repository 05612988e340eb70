/// <summary>
/// Maps one ArgbColor to another and returns a transform for the reverse direction.
/// </summary>
internal interface IColorTransform
{
    ArgbColor Transform(ArgbColor color);

    IColorTransform GetInverse();
}
