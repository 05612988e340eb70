using Aspose.Diagram;

/// <summary>
/// Reads a group's six behavior cells from a binary block and resolves their formulas. ApplyValues
/// decodes SelectMode and DisplayMode from bytes 0 and 1, and four inverted flags from the bits of
/// byte 2. OnEndRead calls ResolveUnitFormula for each cell. Each call gets the cell's formula, the
/// inherited group's matching formula, the cell's index, its one-bit mask, and an Int32 read at
/// offset 21.
/// </summary>
internal sealed class ShapeFlagsRecord : FormulaRecordReader
{
    private Group group;

    private BlockSegment block;

    private byte[] data;

    public ShapeFlagsRecord(DocumentContext2 info, Group group, BlockSegment sec)
        : base(info, sec.GetData(), group.GetContext(), 25)
    {
        this.group = group;
        block = sec;
        data = sec.GetData();
    }


    protected override void OnEndRead()
    {
        int num = BinaryConverter.ReadInt32(data, 21);
        // The inherited group comes from the master shape or else from a style chain. It may be
        // null, which is why its cells are read with null-conditional access.
        Group inherited = FindInheritedGroup();
        ResolveUnitFormula(group.SelectMode.Ufe, inherited?.SelectMode.Ufe, 0, num, 1);
        ResolveUnitFormula(group.DisplayMode.Ufe, inherited?.DisplayMode.Ufe, 1, num, 2);
        ResolveUnitFormula(group.IsDropTarget.Ufe, inherited?.IsDropTarget.Ufe, 2, num, 4);
        ResolveUnitFormula(group.IsSnapTarget.Ufe, inherited?.IsSnapTarget.Ufe, 3, num, 8);
        ResolveUnitFormula(group.IsTextEditTarget.Ufe, inherited?.IsTextEditTarget.Ufe, 4, num, 16);
        ResolveUnitFormula(group.DontMoveChildren.Ufe, inherited?.DontMoveChildren.Ufe, 5, num, 32);
    }

    protected override void ApplyValues()
    {
        ReadSelectMode();
        ReadDisplayMode();
        ReadIsDropTarget();
        ReadIsSnapTarget();
        ReadIsTextEditTarget();
        ReadDontMoveChildren();
    }

    private Group FindInheritedGroup()
    {
        Group result = null;
        if (GetMasterShape() != null)
        {
            // An empty or missing master group falls back to the master's FillStyle chain.
            if (GetMasterShape().Group == null || GetMasterShape().Group.IsEmpty())
            {
                result = FindGroupInStyles(GetMasterShape().FillStyle);
            }
            else
            {
                result = GetMasterShape().Group;
            }
        }
        else if (GetShapeState().GetShape() != null)
        {
            result = FindGroupInStyles(GetShapeState().GetShape().FillStyle);
        }
        else if (GetShapeState().GetMaster() != null)
        {
            result = FindGroupInStyles(GetShapeState().GetMaster().FillStyle);
        }

        return result;
    }

    private Group FindGroupInStyles(StyleSheet styleSheet)
    {
        Group found = null;
        // Follows FillStyle links and stops at the first non-empty group. If no group is
        // non-empty, the last group seen is returned; the result is null only when the starting
        // style sheet is null.
        while (styleSheet != null)
        {
            found = styleSheet.Group;
            if (!found.IsEmpty())
            {
                break;
            }

            styleSheet = styleSheet.FillStyle;
        }

        return found;
    }

    private void ReadSelectMode()
    {
        group.SelectMode.Value = (SelectModeValue)data[0];
    }

    private void ReadDisplayMode()
    {
        group.DisplayMode.Value = (DisplayModeValue)data[1];
    }

    private void ReadIsDropTarget()
    {
        int num = data[2];
        // A clear bit means True. For example, data[2] = 5 gives IsDropTarget False, IsSnapTarget
        // True, IsTextEditTarget False and DontMoveChildren True.
        group.IsDropTarget.Value = ((num & 1) == 0) ? BOOL.True : BOOL.False;
    }

    private void ReadIsSnapTarget()
    {
        int num = data[2];
        group.IsSnapTarget.Value = ((num & 2) == 0) ? BOOL.True : BOOL.False;
    }

    private void ReadIsTextEditTarget()
    {
        int num = data[2];
        group.IsTextEditTarget.Value = ((num & 4) == 0) ? BOOL.True : BOOL.False;
    }

    private void ReadDontMoveChildren()
    {
        int num = data[2];
        group.DontMoveChildren.Value = ((num & 8) == 0) ? BOOL.True : BOOL.False;
    }
}
