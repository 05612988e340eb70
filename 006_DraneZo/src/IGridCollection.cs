/// <summary>
/// Indexed store of tvi cells with a count and capacity; set, insert and remove report success as a
/// bool, and rows come back as IDomElement.
/// </summary>
interface IGridCollection
{
    int GetCount();

    int GetCapacity();

    tvi GetCellAt(int index);

    bool SetCellAt(int index, tvi cell);

    bool TryInsertCell(int index, tvi cell);

    bool RemoveCellAt(int index);

    IDomElement[] GetRows();
}
