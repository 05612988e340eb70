/*
 * Wraps a single DiagramPage as a page item, fixed at construction.
 */
using GalnoRas.Watermark.Contents.Diagram;

internal sealed class DiagramPageItem : PageItemBase
{
  private readonly DiagramPage page;

  public DiagramPageItem(DiagramPage page)
  {
    this.page = page;
  }
}
