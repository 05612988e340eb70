/// <summary>
/// Scales a single float and returns the result as a gja value.
/// </summary>
internal interface IScaleConverter
{
    gja Scale(float value);
}
