/// <summary>
/// Gets and sets a colour held as an IReadyComponent.
/// </summary>
internal interface IColorSource2
{
    IReadyComponent GetColor();
    void SetColor(IReadyComponent color);
}
