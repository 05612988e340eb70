/*
 * Gives access to a page's font, image, color and pattern resources.
 */
using DraneZo;

internal interface IPageResources
{
  FontResources GetFonts();

  ImageResources GetImages();

  ColorResources GetColors();

  PatternResources GetPatterns();
}
