/// <summary>
/// Declares creating a FontSpec from a single xsp value.
/// </summary>
internal interface IFontFactory3
{
    FontSpec CreateFont(xsp p0);
}
