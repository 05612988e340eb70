/*
 * Holds mutable index lists and record groups shared between layout steps, and derives two further
 * sets of indexes from them. Most fields are plain get/set pairs whose getters hand out the live
 * lists, so callers fill them in place. CollectMatches marks which node groups start with a record
 * from the cut, pivot or slice items. PruneGroups strips node groups out of each item group and
 * records their positions. Both derived methods append rather than replace, and both expect the
 * node groups to be set first.
 */
using System.Collections.Generic;

internal sealed class LayoutState2
{
    /// <summary>
    /// Stays null until SetAnchorIndexes is called, unlike the lists the constructor creates;
    /// edgeIndexes and nodeGroups behave the same way.
    /// </summary>
    private List<int> anchorIndexes = null;

    private List<int> branchIndexes = null;

    private List<int> leafIndexes = null;

    private List<int> rootIndexes = null;

    private List<int> edgeIndexes = null;

    /// <summary>
    /// Each inner list is a group identified by its first record. CollectMatches and PruneGroups
    /// read element 0, so every group must be nonempty.
    /// </summary>
    private List<List<RecordHeader6>> nodeGroups = null;

    /// <summary>
    /// Changed only through SetNodeCount; nothing here derives it from nodeGroups.
    /// </summary>
    private int nodeCount = 0;

    private int edgeCount = 0;

    private int depth = 0;

    private List<int> ridgeIndexes = null;

    private List<int> valleyIndexes = null;

    private List<int> peakIndexes = null;

    private List<int> trailIndexes = null;

    private List<int> gapIndexes = null;

    private List<int> seamIndexes = null;

    private List<int> knotIndexes = null;

    private List<int> spanIndexes = null;

    private List<int> cutIndexes = null;

    /// <summary>
    /// cutItems, pivotItems and sliceItems are the records CollectMatches looks for. Its hits go to
    /// pivotIndexes, sliceIndexes and matchIndexes respectively, not to the index list of the same
    /// name.
    /// </summary>
    private List<RecordHeader6> cutItems = null;

    private List<int> pivotIndexes = null;

    private List<RecordHeader6> pivotItems = null;

    private List<int> sliceIndexes = null;

    private List<RecordHeader6> sliceItems = null;

    private List<int> matchIndexes = null;

    private List<List<RecordHeader6>> itemGroups = null;

    private List<int> removalIndexes = null;

    /// <summary>
    /// Creates empty lists for every list field except anchorIndexes, edgeIndexes and nodeGroups,
    /// and zeroes edgeCount and depth.
    /// </summary>
    public LayoutState2()
    {
        SetBranchIndexes(new List<int>());
        SetLeafIndexes(new List<int>());
        SetRootIndexes(new List<int>());
        SetEdgeCount(0);
        SetDepth(0);
        SetRidgeIndexes(new List<int>());
        SetValleyIndexes(new List<int>());
        SetPeakIndexes(new List<int>());
        SetTrailIndexes(new List<int>());
        SetGapIndexes(new List<int>());
        SetSeamIndexes(new List<int>());
        SetKnotIndexes(new List<int>());
        SetSpanIndexes(new List<int>());
        SetCutIndexes(new List<int>());
        SetCutItems(new List<RecordHeader6>());
        SetPivotIndexes(new List<int>());
        SetPivotItems(new List<RecordHeader6>());
        SetSliceIndexes(new List<int>());
        SetSliceItems(new List<RecordHeader6>());
        SetMatchIndexes(new List<int>());
        SetItemGroups(new List<List<RecordHeader6>>());
        SetRemovalIndexes(new List<int>());
    }

    public List<int> GetAnchorIndexes()
    {
        return anchorIndexes;
    }

    /// <summary>
    /// Setters store the given reference, so later changes by the caller show up here, and changes
    /// made through the getters reach the caller.
    /// </summary>
    public void SetAnchorIndexes(List<int> gidsReplaced)
    {
        anchorIndexes = gidsReplaced;
    }

    public List<int> GetBranchIndexes()
    {
        return branchIndexes;
    }

    public void SetBranchIndexes(List<int> charLocationInfoToAdd)
    {
        branchIndexes = charLocationInfoToAdd;
    }

    public List<int> GetLeafIndexes()
    {
        return leafIndexes;
    }

    public void SetLeafIndexes(List<int> charArraySizes)
    {
        leafIndexes = charArraySizes;
    }

    public List<int> GetRootIndexes()
    {
        return rootIndexes;
    }

    public void SetRootIndexes(List<int> charArrayPositions)
    {
        rootIndexes = charArrayPositions;
    }

    public List<int> GetEdgeIndexes()
    {
        return edgeIndexes;
    }

    public void SetEdgeIndexes(List<int> charArrayClassIndexes)
    {
        edgeIndexes = charArrayClassIndexes;
    }

    public List<List<RecordHeader6>> GetNodeGroups()
    {
        return nodeGroups;
    }

    public void SetNodeGroups(List<List<RecordHeader6>> symbolGlyphsList)
    {
        nodeGroups = symbolGlyphsList;
    }

    public int GetNodeCount()
    {
        return nodeCount;
    }

    public void SetNodeCount(int accentLineNumber)
    {
        nodeCount = accentLineNumber;
    }

    public int GetEdgeCount()
    {
        return edgeCount;
    }

    public void SetEdgeCount(int symbolLineNumber)
    {
        edgeCount = symbolLineNumber;
    }

    public int GetDepth()
    {
        return depth;
    }

    public void SetDepth(int exceptionLineNumber)
    {
        depth = exceptionLineNumber;
    }

    public List<int> GetRidgeIndexes()
    {
        return ridgeIndexes;
    }

    public void SetRidgeIndexes(List<int> fenceGroups)
    {
        ridgeIndexes = fenceGroups;
    }

    public List<int> GetValleyIndexes()
    {
        return valleyIndexes;
    }

    public void SetValleyIndexes(List<int> superscriptGroups)
    {
        valleyIndexes = superscriptGroups;
    }

    public List<int> GetPeakIndexes()
    {
        return peakIndexes;
    }

    public void SetPeakIndexes(List<int> subscriptGroups)
    {
        peakIndexes = subscriptGroups;
    }

    public List<int> GetTrailIndexes()
    {
        return trailIndexes;
    }

    public void SetTrailIndexes(List<int> superSubscriptGroups)
    {
        trailIndexes = superSubscriptGroups;
    }

    public List<int> GetGapIndexes()
    {
        return gapIndexes;
    }

    public void SetGapIndexes(List<int> spaceInfo)
    {
        gapIndexes = spaceInfo;
    }

    public List<int> GetSeamIndexes()
    {
        return seamIndexes;
    }

    public void SetSeamIndexes(List<int> spaceChars)
    {
        seamIndexes = spaceChars;
    }

    public List<int> GetKnotIndexes()
    {
        return knotIndexes;
    }

    public void SetKnotIndexes(List<int> spaceTypes)
    {
        knotIndexes = spaceTypes;
    }

    public List<int> GetSpanIndexes()
    {
        return spanIndexes;
    }

    public void SetSpanIndexes(List<int> accentCombinedGroups)
    {
        spanIndexes = accentCombinedGroups;
    }

    public List<int> GetCutIndexes()
    {
        return cutIndexes;
    }

    public void SetCutIndexes(List<int> charStylesInGroups)
    {
        cutIndexes = charStylesInGroups;
    }

    public List<RecordHeader6> GetCutItems()
    {
        return cutItems;
    }

    public void SetCutItems(List<RecordHeader6> fontSizeChangeStartGlyph)
    {
        cutItems = fontSizeChangeStartGlyph;
    }

    public List<int> GetPivotIndexes()
    {
        return pivotIndexes;
    }

    public void SetPivotIndexes(List<int> fontSizeChangeChangedChars)
    {
        pivotIndexes = fontSizeChangeChangedChars;
    }

    public List<RecordHeader6> GetPivotItems()
    {
        return pivotItems;
    }

    public void SetPivotItems(List<RecordHeader6> fontStyleChangeStartGlyph)
    {
        pivotItems = fontStyleChangeStartGlyph;
    }

    public List<int> GetSliceIndexes()
    {
        return sliceIndexes;
    }

    public void SetSliceIndexes(List<int> fontStyleChangeChangedChars)
    {
        sliceIndexes = fontStyleChangeChangedChars;
    }

    public List<RecordHeader6> GetSliceItems()
    {
        return sliceItems;
    }

    public void SetSliceItems(List<RecordHeader6> fontNameChangeStartGlyph)
    {
        sliceItems = fontNameChangeStartGlyph;
    }

    public List<int> GetMatchIndexes()
    {
        return matchIndexes;
    }

    public void SetMatchIndexes(List<int> fontNameChangeChangedChars)
    {
        matchIndexes = fontNameChangeChangedChars;
    }

    /// <summary>
    /// Appends and never clears, so a second call adds every hit again. With node groups
    /// [[a,b],[c],[d,e]], cut items [c] and slice items [a,d], pivotIndexes gains 1 and
    /// matchIndexes gains 0 and 2.
    /// </summary>
    public void CollectMatches()
    {
        // With all three item lists empty nothing can match. Returning here also avoids touching
        // nodeGroups, which may still be null.
        if (GetCutItems().Count == 0 && GetPivotItems().Count == 0 && GetSliceItems().Count == 0)
        {
            return;
        }
        for (int i = 0; i < GetNodeGroups().Count; i++)
        {
            RecordHeader6 item = GetNodeGroups()[i][0];
            // The Count checks only skip a Contains call on an empty list. Contains compares with
            // the records' default equality.
            if (GetCutItems().Count > 0 && GetCutItems().Contains(item))
            {
                GetPivotIndexes().Add(i);
            }
            if (GetPivotItems().Count > 0 && GetPivotItems().Contains(item))
            {
                GetSliceIndexes().Add(i);
            }
            if (GetSliceItems().Count > 0 && GetSliceItems().Contains(item))
            {
                GetMatchIndexes().Add(i);
            }
        }
    }

    public List<List<RecordHeader6>> GetItemGroups()
    {
        return itemGroups;
    }

    public void SetItemGroups(List<List<RecordHeader6>> kdAccList)
    {
        itemGroups = kdAccList;
    }

    public List<int> GetRemovalIndexes()
    {
        return removalIndexes;
    }

    public void SetRemovalIndexes(List<int> kdsGidsIndexes)
    {
        removalIndexes = kdsGidsIndexes;
    }

    /// <summary>
    /// Item groups are edited in place. Every record of a node group whose first record is still
    /// present is removed from the item group, and that node group's index is added to
    /// removalIndexes.
    /// </summary>
    public void PruneGroups()
    {
        if (GetItemGroups().Count == 0)
        {
            return;
        }
        for (int i = 0; i < GetItemGroups().Count; i++)
        {
            List<RecordHeader6> list = GetItemGroups()[i];
            List<int> list2 = new List<int>();
            for (int j = 0; j < GetNodeGroups().Count; j++)
            {
                List<RecordHeader6> list3 = GetNodeGroups()[j];
                // Because removals happen during the scan, a later node group whose first record
                // was already removed by an earlier one is skipped. Node groups [[a,b],[b]]
                // against item group [a,b] remove both records but record only index 0.
                if (!list.Contains(list3[0]))
                {
                    continue;
                }
                for (int k = 0; k < list3.Count; k++)
                {
                    // List.Remove drops one occurrence per record, and records absent from the
                    // item group are ignored.
                    list.Remove(list3[k]);
                }
                list2.Add(j);
            }
            // Indexes from each item group are appended one after another, so a node group matched
            // by two item groups is listed twice.
            GetRemovalIndexes().AddRange(list2);
        }
    }
}
