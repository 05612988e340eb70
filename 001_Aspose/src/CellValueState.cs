/// <summary>
/// A cell item whose only state is a CellValueType, which starts as IsNull and goes back to IsNull
/// on Reset, with a fixed priority of -1. CreateCopy builds a fresh instance and runs CopyFrom on
/// it. CopyFrom copies the base state, and takes the value type only when the source is also a
/// CellValueState; otherwise the instance keeps its own value type.
/// </summary>
internal sealed class CellValueState : CellItem
{
    private Aspose.Cells.CellValueType valueType = Aspose.Cells.CellValueType.IsNull;

    public CellValueState()
    {
    }

    internal override CellItem CreateCopy()
    {
        CellValueState copy = new CellValueState();
        copy.CopyFrom((CellItem)this);
        return copy;
    }

    internal override void CopyFrom(CellItem source)
    {
        base.CopyFrom(source);
        if ((object)source is CellValueState)
        {
            valueType = ((CellValueState)(object)source).valueType;
        }
    }

    public override Aspose.Cells.CellValueType ValueType()
    {
        return valueType;
    }

    public override int GetPriority()
    {
        return -1;
    }

    internal override void Reset()
    {
        base.Reset();
        valueType = Aspose.Cells.CellValueType.IsNull;
    }

    internal void SetValueType(Aspose.Cells.CellValueType type)
    {
        valueType = type;
    }
}
