/// <summary>
/// Point contract with a settable int X and a read-only double Y.
/// </summary>
internal interface IPoint
{
    int GetX();
    void SetX(int x);
    double GetY();
}
