/// <summary>
/// Maps one color against an IColor palette to a single result.
/// </summary>
internal interface IColorMapper
{
    ve Map(IColor[] palette, IColor color);
}
