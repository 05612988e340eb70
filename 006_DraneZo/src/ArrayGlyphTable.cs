/// <summary>
/// Maps 1-based positions to segments, with positions above 3 alternating between segments 1 and 2,
/// and finds the position and segment covering a float offset.
/// </summary>
internal sealed class ArrayGlyphTable : SegmentScorerBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsUniform()
    {
        return false;
    }

    public override IPageList GetGlyph(int a)
    {
        if (a < 4)
        {
            return GetSegments()[a - 1];
        }

        if (a % 2 == 0)
        {
            return GetSegments()[2];
        }

        return GetSegments()[1];
    }

    public override float GetScaledWidth(float a)
    {
        return (float)a;
    }

    public override System.Tuple<int, IPageList> FindGlyph(float a)
    {
        for (var b = 0; b < GetSegments().Length; b++)
        {
            if ((CssValue)a < GetSegments()[b].GetEnd())
            {
                return System.Tuple.Create(b + 1, GetSegments()[b]);
            }
        }

        var c = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(GetSegments(), (h) => (float)h.GetEnd()));
        // Past the last listed end, segments 1 and 2 repeat with period c[1] + c[2]: ends 10, 20,
        // 30 and a = 35 give ceil(1) + 1 = 2.
        var d = (int)System.Math.Ceiling((a - c[0]) * 2 / (c[1] + c[2])) + 1;
        return System.Tuple.Create(d, d % 2 != 0 ? GetSegments()[1] : GetSegments()[2]);
    }
}
