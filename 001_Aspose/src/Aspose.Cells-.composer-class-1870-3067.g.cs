using System;
using Aspose.Cells;

internal sealed class PictureLoader : IMatcher {
    private BlockRange cellBlocks;

    private IItemCollection items;

    private byte[] replacementData;

    private CellRecord4 record = new CellRecord4();

    public PictureLoader(Cells cells, byte[] data) {
        this.cellBlocks = cells.cbmg;
        this.items = cells.cbnq().cjbz;
        this.replacementData = data;
        if (this.replacementData != null) {
            this.record.bwad = ValueKind5.Formula;
        }
    }

    public bool Matches(TreeNode node, int index) {
        if (node.GetColumn(index) != ValueKind5.Formula) {
            return false;
        }
        int position = node.GetLevel(index);
        FormulaCell cell = this.cellBlocks.befa[position];
        if (this.replacementData != null) {
            byte[] copy = new byte[this.replacementData.Length];
            Array.Copy((Array)this.replacementData, 0, (Array)copy, 0, this.replacementData.Length);
            FormulaCell replacement = new FormulaCell(cell.avdb, (int)cell.avdc, copy);
            replacement.avdk(false);
            this.cellBlocks.befe(position, replacement);
            if (node.IsValid()) {
                this.record.bwae = replacement;
                node.SetValue(index, this.record);
            }
        }
        else {
            this.cellBlocks.befj(position);
            this.record.bwad = cell.avcz;
            if (cell.avcz == ValueKind5.String) {
                this.record.bwae = this.items.Convert((string)cell.avda);
            }
            else {
                this.record.bwae = cell.avda;
            }
            node.SetValue(index, this.record);
        }
        return true;
    }
}
