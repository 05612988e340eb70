/// <summary>
/// The bounds are long, so ranges beyond int.MaxValue (2,147,483,647) still fit.
/// </summary>
internal delegate bool RangeValidator(long start, long end, string value);
