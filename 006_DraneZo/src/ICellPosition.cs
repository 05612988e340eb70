/// <summary>
/// Contract for a position with a double X, an integer Y and an optional Z. X and Y can also be
/// read against an eyo context.
/// </summary>
internal interface ICellPosition
{
    double GetX();
    double GetX(eyo context);
    int GetYIndex();
    bool HasZ();
    int GetY();
    int GetY(eyo context);
    void SetY(int value);
    int GetZ();
}
