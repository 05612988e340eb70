/*
 * Gathers what is needed to place a watermark in a Word document: the watermark, content, item
 * list and options. It also creates a layout collector over the content's document and a cursor
 * positioned by section index.
 */
using ZenbeMex.Layout;
using GalnoRas.Watermark;
using GalnoRas.Watermark.Contents.WordProcessing;

internal sealed class WordLayoutContext
{
    private WordProcessingContent content;
    private LayoutCursor cursor;
    private int pageIndex;
    private LayoutCollector layoutCollector;
    private WatermarkItemList items;
    private WatermarkOptions2 options;
    private Watermark watermark;

    public WordLayoutContext(Watermark watermark, WordProcessingContent content, WatermarkItemList items, WatermarkOptions2 options, WordProcessingSection section)
    {
        this.watermark = watermark;
        this.content = content;
        this.items = items;
        this.options = options;
        layoutCollector = new LayoutCollector(content.GetDocument());
        // A null section gives index -1, and the cursor receives that value in place of a section
        // index.
        int sectionIndex = section == null ? -1 : section.GetIndex();
        cursor = new LayoutCursor(layoutCollector, sectionIndex);
    }
}
