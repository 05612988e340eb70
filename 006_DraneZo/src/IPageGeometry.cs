/// <summary>
/// Reports the page box, rotation, page edges, media and crop sizes as floats, and the page number.
/// </summary>
interface IPageGeometry
{

    NumericSettings GetPageBox();

    EnumParser.AnchorPosition GetPageRotation();

    float GetPageTop();

    float GetPageLeft();

    float GetPageRight();

    float GetPageBottom();

    float GetMediaWidth();

    float GetMediaHeight();

    float GetCropWidth();

    float GetCropHeight();

    int GetPageNumber();
}
