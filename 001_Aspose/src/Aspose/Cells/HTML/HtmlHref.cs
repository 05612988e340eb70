/*
 * Pairs an href string with the Cell it belongs to.
 */
namespace Aspose.Cells.HTML
{
    class HtmlHref
    {
        internal string Href;
        internal Cell TargetCell;

        public HtmlHref(string href, Cell targetCell)
        {
            this.Href = href;
            this.TargetCell = targetCell;
        }
    }
}
