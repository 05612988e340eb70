/// <summary>
/// Computes an int kerning value from an int and a FontContext.
/// </summary>
internal interface IKerningSource
{
    int ComputeKerning(int p0, FontContext p1);
}
