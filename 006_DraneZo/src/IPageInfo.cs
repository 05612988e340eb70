/// <summary>
/// Reads a page's media box, its weight, its integer rotation and its resources.
/// </summary>
internal interface IPageInfo
{
    ColorValue2 GetMediaBox();

    FontWeight2 GetWeight();

    int GetRotation();

    Capitalization GetResources();
}
