/// <summary>
/// Converts a CharCode and a double value to RGB or CMYK, and reports whether conversion is
/// enabled.
/// </summary>
internal interface IColorConverter
{
    bool IsEnabled();
    ConvertedColor ToRgb(CharCode code, double value);
    ConvertedColor ToCmyk(CharCode code, double value);
}
