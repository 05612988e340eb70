/// <summary>
/// Page position, size, rotation and scale, with getters and setters, initialized from a layout and
/// a measurable; SetMatrix also takes a layout.
/// </summary>
internal interface IPageGeometry
{
    void Initialize(IPageLayout layout, IMeasurable2 measurable);
    void SetX(double x);
    void SetY(double y);
    void SetMatrix(IPageLayout layout);
    double GetX();
    void SetWidth(double width);
    double GetWidth();
    void SetHeight(double height);
    double GetHeight();
    void SetRotation(double rotation);
    double GetRotation();
    void SetScale(double scale);
    double GetScale();
}
