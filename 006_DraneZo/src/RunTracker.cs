/*
 * Moves a two-level cursor over a queried list of content items and a queried list of annotation
 * items, and groups entries into one Run2 per content item reached. The constructor opens run 0 on
 * the first content item. Advance steps through the annotations and, past the last one, opens a
 * new run on the next content item. AddEntry pairs the current annotation item with a container
 * and adds it to the current run.
 */
using System.Collections.Generic;

internal sealed class RunTracker
{
    private List<Run2> runs = new List<Run2>();

    private ItemCollection24 contents;

    private int contentIndex;

    private ItemCollection24 annotations;

    private int annotationIndex;

    private Run2 currentRun;

    internal RunTracker(PropertyKindDescriptor A_1)
    {
        contents = A_1.Query(string.Format("/Contents[{0}]", StringDecoder2.GetString(1580917295)));
        annotations = A_1.Query(string.Format("/Annots[{0}]", StringDecoder2.GetString(1580917171)));
        // Reads content item 0 before checking the count, so the query must return at least one
        // content item.
        currentRun = new Run2((ActionDescriptor)contents.GetAt(contentIndex));
        currentRun.SetIndex(0);
        runs.Add(currentRun);
    }

    internal SizeProvider CurrentItem()
    {
        return (SizeProvider)annotations.GetAt(annotationIndex);
    }

    internal bool Advance()
    {
        // The same annotation list is reused for every content item. With 2 contents and 3
        // annotations, the first two calls return true at indices 1 and 2, the third moves to
        // content 1 at index 0, and after two more the call returns false.
        annotationIndex++;
        if (annotationIndex >= annotations.GetCount())
        {
            if (contentIndex < contents.GetCount() - 1)
            {
                contentIndex++;
                annotationIndex = 0;
                currentRun = new Run2((ActionDescriptor)contents.GetAt(contentIndex));
                currentRun.SetIndex(contentIndex);
                runs.Add(currentRun);
                return true;
            }
            // Steps back to the last valid index so CurrentItem still returns an item after
            // Advance has reported the end.
            annotationIndex--;
            return false;
        }
        return true;
    }

    internal void AddEntry(LayoutContainer2 A_1)
    {
        currentRun.GetEntries().Add(new ContextScope(CurrentItem(), A_1));
    }

    internal Run2[] GetRuns()
    {
        return runs.ToArray();
    }
}
