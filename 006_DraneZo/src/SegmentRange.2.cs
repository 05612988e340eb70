/// <summary>
/// Numeric range over an axv source, with Start and End given as uints.
/// </summary>
internal sealed class SegmentRange : NumericBase
{
    internal axv Source;
    internal uint Start;
    internal uint End;
}
