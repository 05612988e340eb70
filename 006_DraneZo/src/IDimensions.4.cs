/// <summary>
/// Reports an integer width and height through two methods.
/// </summary>
internal interface IDimensions
{
    int Width();

    int Height();
}
