/// <summary>
/// Contract that scales a float value.
/// </summary>
internal interface IScaleConverter
{
    float Scale(float value);
}
