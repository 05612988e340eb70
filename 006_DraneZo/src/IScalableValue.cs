/// <summary>
/// Unit-tagged float amount, scaled by a float factor into an IScalableValue, with per-cell row and
/// column values.
/// </summary>
internal interface IScalableValue
{
    string GetUnit();

    IScalableValue Scale(float factor);

    float GetAmount();

    float GetRowValue(int row, int column);

    float GetColumnValue(int row, int column);
}
