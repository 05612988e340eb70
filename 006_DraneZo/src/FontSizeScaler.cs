/// <summary>
/// Returns percent/100 of the font value from asvq(htw.cczx), wrapped by cfs.aujx; 150 percent of
/// 12 gives 18.
/// </summary>
internal sealed class FontSizeScaler : ssz
{
    protected override bzm ComputeWidth(suy font, double percent)
    {
        double num = 1.0 * percent;
        return cfs.aujx(num / 100.0 * font.__n7dd34294c539277d8e5cf798().cjdd().asvq(htw.cczx));
    }
}
