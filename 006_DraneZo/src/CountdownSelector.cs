/// <summary>
/// Starting from a non-negative count n, it returns priority 1 for the first n calls and 2
/// afterwards.
/// </summary>
internal sealed class CountdownSelector : ValueProvider {
    private int remaining;
    public CountdownSelector(int o) {
        remaining = o;
    }
    public override short GetPriority(TreeNode18 o) {
        if (remaining == 0)
            return 2;
        remaining--;
        return 1;
    }
}
