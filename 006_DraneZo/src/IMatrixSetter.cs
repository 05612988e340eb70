/// <summary>
/// Sets double X and Y positions, toggles visibility and reports ufr bounds.
/// </summary>
internal interface IMatrixSetter
{
    void SetX(double x);

    void SetY(double y);

    void SetVisible(bool visible);

    ufr GetBounds();
}
