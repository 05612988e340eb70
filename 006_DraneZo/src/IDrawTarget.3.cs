/// <summary>
/// Drawing target with a double-precision move, item drawing and a bounds query.
/// </summary>
internal interface IDrawTarget
{
    void MoveTo(double x, double y);
    void Draw(lyv item);
    sth GetBounds();
}
