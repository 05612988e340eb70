/// <summary>
/// Formats a segment as its letter and its X value (through arw.akak), using a table format string.
/// </summary>
internal sealed class PathSegmentFormatter : zsf<pzj>
{
    public override string Format(pzj segment, pbk options)
    {
        return string.Format(StringTable.bjbg(391522693), segment.PathSegTypeAsLetter, arw.akak(segment.X));
    }
}
