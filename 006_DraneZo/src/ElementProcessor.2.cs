using System.Collections.Generic;

internal sealed class ElementProcessor
{
    public static void ProcessElements(Document2 pDocument, IListCursor<Element2> pElements, WriterState pState)
    {
        // One child state is reused for every node and reset on each pass.
        WriterState childState = new WriterState(0, pState);
        Element2 firstLayer = null;
        Element2 lastLayer = null;
        IDocumentNode firstPath = null;
        IDocumentNode lastPath = null;
        IDocumentNode node;
        if (pDocument != null)
        {
            pDocument.BeginProcessing();
        }

        List<Element2> list = new List<Element2>();
        while (pElements.IsEmpty())
        {
            Element2 layer = pElements.Peek();
            if (layer != null)
            {
                // Only elements with a non-negative index set the first and last bounds of the
                // marked range.
                if (layer.GetIndex() >= 0)
                {
                    if (firstLayer == null)
                    {
                        firstLayer = layer;
                    }

                    lastLayer = layer;
                }

                // A tag node contributes its wrapped element, a tagged element contributes itself,
                // and any other kind is not processed.
                if (layer is TagNode)
                {
                    list.Add(layer.GetElement());
                    lastPath = layer.GetElement().GetNode();
                    if (firstPath == null)
                    {
                        firstPath = lastPath;
                    }
                }
                else if (layer is TaggedElement)
                {
                    list.Add(layer);
                }
            }
        }

        // If no element had a non-negative index, nothing is marked or processed, even when tagged
        // elements were collected.
        if (firstLayer == null)
        {
            return;
        }

        if (pDocument != null)
        {
            // The range is marked true before the children run and false after, so the marking
            // brackets all child processing.
            pDocument.MarkRange(true, pDocument.GetStartIndex(firstLayer), pDocument.GetEndIndex(lastLayer));
        }

        ListCursor<Element2> layersIterator = new ListCursor<Element2>(new ListWrapper<Element2>(list));
        while ((node = layersIterator.Next()) != null)
        {
            // Flags 32 and 128 flag the first and last path nodes, compared by reference. Only the
            // first path keeps the parent's offset.
            childState.SetFlag(32, node == firstPath);
            childState.SetFlag(128, node == lastPath);
            childState.SetIndent(pState.GetIndent());
            childState.SetOffset(node == firstPath ? pState.GetOffset() : 0);
            childState.SetSpacing(pState.GetSpacing());
            childState.SetMode(pState.GetMode());
            if (pDocument != null)
            {
                childState.SetPage(pDocument.GetCurrentPage());
            }

            node.Process(layersIterator, childState);
        }

        if (pDocument != null)
        {
            pDocument.MarkRange(false, pDocument.GetStartIndex(firstLayer), pDocument.GetEndIndex(lastLayer));
            pDocument.SetLastElement(lastLayer);
        }
    }
}
