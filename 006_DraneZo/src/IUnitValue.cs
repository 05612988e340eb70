/// <summary>
/// A unit value offering text, scaling, a raw float and per-axis resolution.
/// </summary>
internal interface IUnitValue
{
    string GetText();
    IUnitValue Scale(float factor);
    float GetValue();
    float GetHorizontal(int width, int height);
    float GetVertical(int width, int height);
}
