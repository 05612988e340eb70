/// <summary>
/// Deep-copies the node. A new instance gets each first-list item's GetResult copy and each
/// second-list item's Clone when that list exists, plus the isEnabled and kind values.
/// </summary>
internal sealed class RecordCloner : DualListNode<RecordItem, TextItem>
{
    public override object GetResult()
    {
        RecordCloner clone = new RecordCloner();
        foreach (RecordItem item in this.firstItems)
        {
            clone.GetFirstItems().Add((RecordItem)item.GetResult());
        }
        if (this.secondItems != null)
        {
            foreach (TextItem textItem in this.secondItems)
            {
                clone.GetSecondItems().Add((TextItem)textItem.Clone());
            }
        }
        clone.isEnabled = this.isEnabled;
        clone.kind = this.kind;
        return clone;
    }
}
