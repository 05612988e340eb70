using System.IO;

/// <summary>
/// Serialized as the page-state chunk followed by the document state. The read order must match the
/// write order.
/// </summary>
internal sealed class UndoHistory : BinaryRecord10
{
    private int savedCount;

    private ChunkedDocument workingSheetHeader = new ChunkedDocument();
    private StatefulRecord documentState = new StatefulRecord();
    #region Public API
    /// <summary>
    /// Stores the number of root children after the first one. Nothing happens when there is no
    /// root.
    /// </summary>
    internal void RememberCount()
    {
        BinaryFormat root = this.documentState.Payload().Root;
        if (root == null)
            return;

        // Example: a root with 5 children stores 4.
        this.savedCount = root.GetChildren().Count - 1;
    }

    /// <summary>
    /// Removes savedCount entries from the front of the root's child list. It throws if the list
    /// now holds fewer than savedCount children.
    /// </summary>
    internal void TrimToSaved()
    {
        BinaryFormat root = this.documentState.Payload().Root;
        if (root == null)
            return;

        root.GetChildren().RemoveRange(0, this.savedCount);
    }

    internal ChunkedDocument GetPageState()
    {
        return this.workingSheetHeader;
    }

    internal StatefulRecord GetDocumentState()
    {
        return this.documentState;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        this.workingSheetHeader.ReadFrom(reader);
        this.documentState.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        this.workingSheetHeader.WriteTo(writer);
        this.documentState.WriteTo(writer);
    }

    /// <summary>
    /// Scans the root's children from index 1. A direct FileRecord child with a matching id is
    /// returned itself. For a BinaryFormat child, its first child's id is checked, and the
    /// BinaryFormat is returned on a match. Returns null when nothing matches.
    /// </summary>
    public object FindByFlap(int treeUniqueID)
    {
        BinaryFormat root = this.documentState.Payload().Root;
        if (root == null)
            return null;

        for (int i = 1; i < root.GetChildren().Count; i++)
        {
            RecordParser parent = (root.GetChildren()[i] as RecordParser);
            if (parent == null || parent.GetChild() == null)
                continue;

            FileRecord parentRN = parent.GetChild() as FileRecord;
            if (parentRN == null || parentRN.GetMetadata().GetId() != treeUniqueID)
            {
                if (parentRN == null) // check if it's a tree node
                {
                    BinaryFormat tree = (parent.GetChild() as BinaryFormat);
                    if (tree != null && tree.GetChildren().Count > 0)
                    {
                        // An empty tree is skipped before child 0 is indexed.
                        parentRN = (tree.GetChildren()[0] as FileRecord);
                        if (parentRN != null && parentRN.GetMetadata().GetId() == treeUniqueID)
                            return tree;
                    }
                }
                continue;
            }

            return parentRN;
        }
        return null;
    }
    #endregion
}
