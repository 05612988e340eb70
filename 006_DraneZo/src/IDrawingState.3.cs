/// <summary>
/// Drawing state in which fill, stroke and text each have a color getter, a Has check and a matrix
/// getter.
/// </summary>
internal interface IDrawingState : cso, rpv
{
    new int GetOperatorCount(int index, ozk kind);

    void SetResources(wpi resources);

    yyx GetFillColor();

    bool HasFillColor();

    yyx GetStrokeColor();

    bool HasStrokeColor();

    yyx GetTextColor();

    bool HasTextColor();

    aaeu GetFillMatrix();

    aaeu GetStrokeMatrix();

    aaeu GetTextMatrix();
}
