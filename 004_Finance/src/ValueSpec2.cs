/// <summary>
/// Holds either a gradient form or a simple key for a cell. Create fills complexValue when the cell
/// has a custom layout and simpleValue otherwise, leaving the other null. AreEquivalent treats two
/// nulls as equal and exactly one null as unequal; otherwise both parts must match. ordinal is
/// never set here.
/// </summary>
internal sealed class ValueSpec2 {
    internal int ordinal;
    internal ComparisonKey simpleValue;
    internal GradientSpec complexValue;
    public ValueSpec2() {
    }
    internal static ValueSpec2 Create(Cell2 cell) {
        ValueSpec2 spec = new ValueSpec2();
        if (cell.HasCustomLayout()) {
            spec.complexValue = GradientSpec.CreateFromSource(cell);
        } else {
            spec.simpleValue = ComparisonKey.FromSource(cell);
        }
        return spec;
    }
    internal static bool AreEquivalent(ValueSpec2 left, ValueSpec2 right) {
        if (left == null && right == null) {
            return true;
        }
        if (left != null && right != null) {
            if (!ComparisonKey.AreEqual(left.simpleValue, right.simpleValue)) {
                return false;
            }
            if (!GradientSpec.AreEqual(left.complexValue, right.complexValue)) {
                return false;
            }
            return true;
        }
        return false;
    }
}
