/// <summary>
/// Holds five layout inputs: a TreeNode7 style, a SourceReference layout, a vertical flag, a
/// RevisionHistory used as metrics, and FeatureFlags2 options. Each sits behind a plain get/set
/// pair with no validation, so any of them can be replaced after construction.
/// </summary>
internal sealed class TextLayoutContext {
    private TreeNode7 style;

    private SourceReference layout;

    private bool isVertical;

    private RevisionHistory metrics;

    private FeatureFlags2 options;
    /// <summary>
    /// Routes every argument through its setter, so construction and later updates take the same
    /// path.
    /// </summary>
    public TextLayoutContext(TreeNode7 style, SourceReference layout, bool isVertical, RevisionHistory metrics, FeatureFlags2 options) {
        SetStyle(style);
        SetLayout(layout);
        SetIsVertical(isVertical);
        SetMetrics(metrics);
        SetOptions(options);
    }

    internal TreeNode7 GetStyle() {
        return style;
    }

    internal void SetStyle(TreeNode7 value) {
        style = value;
    }

    internal SourceReference GetLayout() {
        return layout;
    }

    internal void SetLayout(SourceReference value) {
        layout = value;
    }

    internal bool GetIsVertical() {
        return isVertical;
    }

    internal void SetIsVertical(bool value) {
        isVertical = value;
    }

    internal RevisionHistory GetMetrics() {
        return metrics;
    }

    internal void SetMetrics(RevisionHistory value) {
        metrics = value;
    }

    internal FeatureFlags2 GetOptions() {
        return options;
    }

    internal void SetOptions(FeatureFlags2 value) {
        options = value;
    }
}
