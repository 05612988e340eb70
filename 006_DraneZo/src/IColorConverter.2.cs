/// <summary>
/// Single-method contract that turns a ConvertSource into a gtl.
/// </summary>
internal interface IColorConverter
{
    gtl ConvertColor(ConvertSource p0);
}
