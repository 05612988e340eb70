/// <summary>
/// Compares a target cell's formatting with a source cell and an initial cell, each falling back to
/// the target when null; per check, a cell whose IsModified, IsVisible or IsEnabled flag is false
/// is replaced by the target. HasVisibleBorder is false for a Gradient or Pattern source, or a
/// Solid source with a non-Solid initial. AreSameStyle matches kind and both colors.
/// AreBordersCompatible accepts borderless pairs, a first cell with only a left line beside a
/// borderless second, or equal bottom, top or top-and-bottom lines. GetInnerBorder returns the
/// right border, or null when its style is 0.
/// </summary>
internal sealed class CellBorderResolver {
    private Cell2 source;
    private Cell2 initial;
    private Cell2 target;
    internal CellBorderResolver(Cell2 target, Cell2 source, Cell2 initialTarget) : base() {
        this.source = ((source == null) ? target : source);
        this.initial = ((initialTarget == null) ? target : initialTarget);
        this.target = target;
    }
    internal bool HasVisibleBorder() {
        DataKind initialKind;
        DataKind sourceKind;
        if (this.source.IsModified()) {
            sourceKind = this.source.GetPatternType();
        } else {
            sourceKind = this.target.GetPatternType();
        }
        if (this.initial.IsModified()) {
            initialKind = this.initial.GetPatternType();
        } else {
            initialKind = this.target.GetPatternType();
        }
        if (sourceKind == DataKind.Solid && initialKind != DataKind.Solid) {
            return false;
        }
        if (sourceKind == DataKind.Gradient || sourceKind == DataKind.Pattern) {
            return false;
        }
        return true;
    }
    internal bool AreSameStyle() {
        if (!this.source.IsVisible() && !this.initial.IsVisible()) {
            return true;
        }
        Cell2 first;
        if (this.source.IsVisible()) {
            first = this.source;
        } else {
            first = this.target;
        }
        Cell2 second;
        if (this.initial.IsVisible()) {
            second = this.initial;
        } else {
            second = this.target;
        }
        if (first.Kind() == second.Kind() && first.SecondaryColor.gnk(second.SecondaryColor) && first.PrimaryColor.Equals(second.PrimaryColor)) {
            return true;
        }
        return false;
    }
    internal bool AreBordersCompatible() {
        Cell2 first;
        if (this.source.IsEnabled()) {
            first = this.source;
        } else {
            first = this.target;
        }
        Cell2 second;
        if (this.initial.IsEnabled()) {
            second = this.initial;
        } else {
            second = this.target;
        }
        bool flag = this.HasAnyBorder(second);
        bool flag2 = this.HasAnyBorder(first);
        if (!flag2 && !flag) {
            return true;
        }
        if (!flag && first.Validation()[BorderIndex.Top].LineStyle() == 0 && first.Validation()[BorderIndex.Right].LineStyle() == 0 && first.Validation()[BorderIndex.Bottom].LineStyle() == 0 && first.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && first.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        if (this.HasBottomBorderIgnoringLeft(first) && this.HasOnlyBottomBorder(second) && first.Validation()[BorderIndex.Bottom].LineStyle() == second.Validation()[BorderIndex.Bottom].LineStyle() && first.Validation()[BorderIndex.Bottom].colorSettings.gnk(second.Validation()[BorderIndex.Bottom].colorSettings)) {
            return true;
        }
        if (this.HasTopBorderIgnoringLeft(first) && this.HasOnlyTopBorder(second) && first.Validation()[BorderIndex.Top].LineStyle() == second.Validation()[BorderIndex.Top].LineStyle() && first.Validation()[BorderIndex.Top].colorSettings.gnk(second.Validation()[BorderIndex.Top].colorSettings)) {
            return true;
        }
        if (this.HasTopAndBottomIgnoringLeft(first) && this.HasTopAndBottomIgnoringRight(second) && first.Validation()[BorderIndex.Top].LineStyle() == second.Validation()[BorderIndex.Top].LineStyle() && first.Validation()[BorderIndex.Top].colorSettings.gnk(second.Validation()[BorderIndex.Top].colorSettings) && first.Validation()[BorderIndex.Bottom].LineStyle() == second.Validation()[BorderIndex.Bottom].LineStyle() && first.Validation()[BorderIndex.Bottom].colorSettings.gnk(second.Validation()[BorderIndex.Bottom].colorSettings)) {
            return true;
        }
        return false;
    }
    private bool HasOnlyBottomBorder(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() == 0 && cell.Validation()[BorderIndex.Right].LineStyle() == 0 && cell.Validation()[BorderIndex.Left].LineStyle() == 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() != 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasOnlyTopBorder(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() != 0 && cell.Validation()[BorderIndex.Right].LineStyle() == 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() == 0 && cell.Validation()[BorderIndex.Left].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasBottomBorderIgnoringLeft(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() == 0 && cell.Validation()[BorderIndex.Right].LineStyle() == 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() != 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasTopBorderIgnoringLeft(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() != 0 && cell.Validation()[BorderIndex.Right].LineStyle() == 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasTopAndBottomIgnoringLeft(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() != 0 && cell.Validation()[BorderIndex.Right].LineStyle() == 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() != 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasTopAndBottomIgnoringRight(Cell2 cell) {
        if (cell.Validation()[BorderIndex.Top].LineStyle() != 0 && cell.Validation()[BorderIndex.Bottom].LineStyle() != 0 && cell.Validation()[BorderIndex.Left].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalDown].LineStyle() == 0 && cell.Validation()[BorderIndex.DiagonalUp].LineStyle() == 0) {
            return true;
        }
        return false;
    }
    private bool HasAnyBorder(Cell2 cell) {
        if (cell != null && cell.IsEnabled()) {
            if (cell.Validation()[BorderIndex.Top].LineStyle() != 0 || cell.Validation()[BorderIndex.Right].LineStyle() != 0 || cell.Validation()[BorderIndex.Bottom].LineStyle() != 0 || cell.Validation()[BorderIndex.Left].LineStyle() != 0 || cell.Validation()[BorderIndex.DiagonalDown].LineStyle() != 0 || cell.Validation()[BorderIndex.DiagonalUp].LineStyle() != 0) {
                return true;
            }
            return false;
        }
        return false;
    }
    internal BorderFormat GetInnerBorder() {
        Cell2 cell;
        if (this.initial.IsEnabled()) {
            cell = this.initial;
        } else {
            cell = this.target;
        }
        BorderFormat result = cell.Validation()[BorderIndex.Right];
        if (result.LineStyle() == 0) {
            return null;
        }
        return result;
    }
}
