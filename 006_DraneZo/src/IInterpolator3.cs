/// <summary>
/// Maps a float position to an interpolated float value.
/// </summary>
internal interface IInterpolator3
{
    float Interpolate(float position);
}
