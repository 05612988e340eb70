/// <summary>
/// Sets width, height and visibility, and reports a wxn unit.
/// </summary>
internal interface IStyleSettings2
{
    void SetWidth(double value);

    void SetHeight(double value);

    void SetVisible(bool value);

    wxn GetUnit();
}
