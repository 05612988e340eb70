/*
 * Counts a group as large enough once its Count reaches threshold, which is 5 unless SetThreshold
 * changes it, so a group of exactly 5 qualifies.
 */
using System.Collections.Generic;
 
 
internal sealed partial class ThresholdSelector : wwm.PartitionBase<FontInfo, List<char>>
{
    public ThresholdSelector(wwm parent)
        : base(parent)
    {
        threshold = 5;
    }
    
    public void SetThreshold(int uniqueThreshold)
    {
        threshold = uniqueThreshold;
    }
 
    protected override bool IsLargeEnough(KeyValueItem<FontInfo, List<char>> dict)
    {
        bool dictCond = dict.Count >= threshold;
        return dictCond;
    }
}
