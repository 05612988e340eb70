/// <summary>
/// Supplies a set of images and a set of fonts.
/// </summary>
internal interface IImageFontSet
{
    IFormulaEvaluator[] GetImages();
    DraneZo.Text.Font[] GetFonts();
}
