/// <summary>
/// Names nine length units plus None, so Points is 0 and None is 9.
/// </summary>
internal enum LengthUnit
{
Points,
Ems,
Exs,
Percents,
Pixels,
Inches,
Centimeters,
Millimeters,
Picas,
None,
}
