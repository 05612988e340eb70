/// <summary>
/// Counter state extended with indexed offsets and scales, a matrix, and pattern text by int or xft
/// range.
/// </summary>
internal interface IPatternSource : ICounterState
{
    xft GetOffset(int index);
    xft GetScale(int index);
    wnx GetMatrix();
    string GetPattern(int start, int end);
    string GetPattern(xft start, xft end);
}
