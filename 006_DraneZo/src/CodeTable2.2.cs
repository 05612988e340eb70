/// <summary>
/// Keeps two integer lists created with the same starting capacity. The count reports only the
/// primary list, so callers must keep both lists in step themselves.
/// </summary>
internal sealed class CodeTable2 {
    private System.Collections.Generic.List<int> primary;
    private System.Collections.Generic.List<int> secondary;
    internal CodeTable2(int capacity) {
        primary = new System.Collections.Generic.List<int>(capacity);
        secondary = new System.Collections.Generic.List<int>(capacity);
    }
    internal int GetCount() {
        return primary.Count;
    }
    internal System.Collections.Generic.List<int> GetPrimary() {
        return primary;
    }
    internal System.Collections.Generic.List<int> GetSecondary() {
        return secondary;
    }
    /// <summary>
    /// After Release both lists are null, so GetCount throws and the getters return null.
    /// </summary>
    internal void Release() {
        primary.Clear();
        primary = null;
        secondary.Clear();
        secondary = null;
    }
}
