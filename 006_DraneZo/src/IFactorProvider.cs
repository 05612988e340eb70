/// <summary>
/// Maps a float input to a qol factor.
/// </summary>
internal interface IFactorProvider
{
    qol GetFactor(float p0);
}
