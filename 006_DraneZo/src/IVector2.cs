/// <summary>
/// Supplies float X and Y coordinates through two getters.
/// </summary>
internal interface IVector2
{
    float GetX();
    float GetY();
}
