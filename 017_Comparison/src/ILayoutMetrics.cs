/// <summary>
/// Takes a jagged CellBase array as its layout, plus separate scale and ratio doubles.
/// </summary>
internal interface ILayoutMetrics : ChangeRecord2
{
    void SetLayout(CellBase[][] cells);

    void SetScale(double scale);

    void SetRatio(double ratio);
}
