using System.Drawing.Imaging;
/// <summary>
/// Returns an IPaddingState through GetPageInfo, plus a string name.
/// </summary>
internal interface IPageSource2
{
  IPaddingState GetPageInfo();

  string GetName();
}
