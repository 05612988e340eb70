/// <summary>
/// Builds segment text by filling a table format string with a comma, a table string, the segment
/// letter, then X2, Y2, X and Y.
/// </summary>
sealed class PathSegmentFormatter : ktp<odh>
{
    public override string __neebe9d814442bab9310a3999(odh obj, ftg context)
    {
        return string.Format(
            StringTable.aeqn(-566244882),
            ',',
            StringTable.aeqn(-566599810),
            obj.PathSegTypeAsLetter,
            nxl.dszs<float>(obj.X2),
            nxl.dszs<float>(obj.Y2),
            nxl.dszs<float>(obj.X),
            nxl.dszs<float>(obj.Y));
    }
}
