/// <summary>
/// Three line join styles, with Miter as 0, Bevel as 1 and Round as 2.
/// </summary>
internal enum LineJoinStyle
{
Miter,
Bevel,
Round,
}
