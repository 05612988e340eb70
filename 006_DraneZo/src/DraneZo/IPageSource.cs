/*
 * Loads document styles and returns font metrics for a font, optionally with an index.
 */
namespace DraneZo
{
    internal interface IPageSource
    {
        void Load(IDocumentStyles styles);
        IFontMetrics GetMetrics(qdr font);
        IFontMetrics GetMetrics(qdr font, int index);
    }
}
