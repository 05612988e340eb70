/// <summary>
/// Script-visible public interface with four get/set pairs: start and end points of type hma, and
/// start and end colors of type fkr.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Public)]
internal interface IColorProfile
{
    hma GetStartPoint();

    void SetStartPoint(hma point);

    hma GetEndPoint();

    void SetEndPoint(hma point);

    fkr GetStartColor();

    void SetStartColor(fkr color);

    fkr GetEndColor();

    void SetEndColor(fkr color);
}
