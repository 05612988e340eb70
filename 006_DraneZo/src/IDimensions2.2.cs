/*
 * Reports an integer width and height through two methods.
 */
#pragma warning disable
internal interface IDimensions2
{
    int Width();
    int Height();
}
