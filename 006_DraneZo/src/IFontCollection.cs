/// <summary>
/// Returns font hosts and Font objects, each as an array.
/// </summary>
internal interface IFontCollection
{
  IFontHost[] CollectResources();

  DraneZo.Text.Font[] CollectFonts();
}
