/// <summary>
/// Exposes a box's origin, unit, edges, size, angle, scale and a count as getters only.
/// </summary>
interface IBoundsInfo {
    OriginPoint GetOrigin();

    Units.MeasureUnit GetUnit();

    float GetLeft();

    float GetRight();

    float GetTop();

    float GetBottom();

    float GetWidth();

    float GetHeight();

    float GetAngle();

    float GetScale();

    int GetCount();
}
