internal sealed partial class PagedLayoutBuilder {
    /// <summary>
    /// Holds one queued leaf for PagedLayoutBuilder.DistributeItems: item is the wrapper chain from
    /// AddPendingItem, first marks a marked element, split a PathElement with a non-null
    /// __n3fa2279ce681031dc3ea2935, and continued any PathElement.
    /// </summary>
    internal sealed class PageItem
    {
    private GroupElement2 item;
    private bool first;
    private bool split;
    private bool continued;
    public PageItem(GroupElement2 element, bool isFirst, bool isSplit, bool isContinued)
        {
            item = null;
            first = false;
            split = false;
            continued = false;
            item = element;
            first = isFirst;
            split = isSplit;
            continued = isContinued;
            
        }
        public GroupElement2 Item()
        {
            return item;
        }
        public void SetItem(GroupElement2 value)
        {
            item = value;
            
        }
        /// <summary>
        /// First items never widen the shift and stay on the current page unless they start below
        /// the cut or are split.
        /// </summary>
        public bool IsFirst()
        {
            return first;
        }
        public bool IsContinued()
        {
            return continued;
        }
        public void SetContinued(bool value)
        {
            continued = value;
            
        }
        public bool IsSplit()
        {
            return split;
        }
        public void SetSplit(bool value)
        {
            split = value;
            
        }
    }
}
