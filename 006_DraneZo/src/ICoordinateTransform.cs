/// <summary>
/// Gets and sets X and Y coordinates and an active flag; SetMatrix takes a TextJustification, while
/// GetMatrix returns a Glyph.
/// </summary>
internal interface ICoordinateTransform
{
    void SetMatrix(TextJustification justification);
    Glyph GetMatrix();
    double GetY();
    void SetX(double value);
    double GetX();
    void SetY(double value);
    IPointProvider GetPath();
    bool IsActive();
    void SetActive(bool active);
}
