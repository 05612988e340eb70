/// <summary>
/// Reports an item's position, size, text metrics, stroke width, opacity and page index.
/// </summary>
internal interface IMeasurements
{
    PointValue GetPosition();
    SizeValue GetSize();
    float GetWidth();
    float GetHeight();
    float GetAscent();
    float GetDescent();
    float GetLeading();
    float GetBaseline();
    float GetStrokeWidth();
    float GetOpacity();
    int GetPageIndex();
}
