/// <summary>
/// Reports a page's width and height as integers, and its name and label.
/// </summary>
internal interface IPageMetrics
{
  int GetPageWidth();

  int GetPageHeight();

  string GetPageName();

  string GetPageLabel();
}
