/// <summary>
/// Box contract that is measured against a LayoutContext and an IMeasurer, with a settable width
/// and height and a readable rotation.
/// </summary>
internal interface IBoxGeometry
{
    void Measure(LayoutContext context, IMeasurer measurer);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetWidth();
    double GetHeight();
    double GetRotation();
}
