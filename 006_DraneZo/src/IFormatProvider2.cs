/// <summary>
/// Formats any object to a string under a FormatProvider argument.
/// </summary>
internal interface IFormatProvider2
{string Format(object p0, FormatProvider p1);
}
