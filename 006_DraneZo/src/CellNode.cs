/// <summary>
/// Holds one node of a tree of cells: its id, level, tag, child list, a packed CellData record, an
/// owner link, a marker and a layout context. The accessor pairs read and write single parts of
/// Cell or the links.
/// </summary>
internal sealed class CellNode
{
    /// <summary>
    /// Chains to the private constructor, so Children is never null.
    /// </summary>
    internal CellNode(int a, int b)
        : this()
    {
        Id = a;
        Level = b;
    }

    private CellNode()
    {
        Children = new System.Collections.Generic.List<Node2>();
    }

    /// <summary>
    /// Copies the id, tag, cell data, auxiliary value and marker from another node, but takes the
    /// new level b. Children and Entries start empty, and the owner and Context links are not
    /// copied.
    /// </summary>
    internal CellNode(CellNode a, int b)
        : this()
    {
        Id = a.Id;
        Tag = a.Tag;
        Level = b;
        // CellData is a struct, so the copy gets its own cell record, and later SetCell calls on
        // either node leave the other unchanged.
        Cell = a.Cell;
        auxiliary = a.auxiliary;
        marker = a.marker;
    }

    internal int GetCellIndex()
    {
        return Cell.Index;
    }

    internal void SetCellIndex(int a)
    {
        Cell.Index = a;
    }

    internal ushort GetCellLowWord()
    {
        return Cell.LowWord;
    }

    internal void SetCellLowWord(ushort a)
    {
        Cell.LowWord = a;
    }

    internal ushort GetCellHighWord()
    {
        return Cell.HighWord;
    }

    internal void SetCellHighWord(ushort a)
    {
        Cell.HighWord = a;
    }

    internal BlockNode3 GetOwner()
    {
        return owner;
    }

    internal void SetOwner(BlockNode3 a)
    {
        owner = a;
    }

    internal int GetMarker()
    {
        return marker;
    }

    internal void SetMarker(int a)
    {
        marker = a;
    }

    internal int Id;

    internal readonly System.Collections.Generic.List<Node2> Children;

    internal int Tag;

    internal int Level;

    internal CellNode.CellData Cell;

    internal System.Collections.Generic.List<ListLevelKind> Entries = new System.Collections.Generic.List<ListLevelKind>();

    private int auxiliary;

    private BlockNode3 owner;

    /// <summary>
    /// Starts at -1 until SetMarker is called; the copy constructor copies it.
    /// </summary>
    private int marker = -1;

    internal LayoutNode3 Context;

    internal struct CellData
    {
        internal int Index;

        internal ushort LowWord;

        internal ushort HighWord;
    }
}
