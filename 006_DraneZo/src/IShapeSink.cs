/// <summary>
/// Receives one ShapeData per call and returns nothing.
/// </summary>
internal interface IShapeSink
{
    void Receive(ShapeData shape);
}
