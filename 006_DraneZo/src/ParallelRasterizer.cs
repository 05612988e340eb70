/// <summary>
/// Runs a callback for every (column, row) cell of a rectangle by spreading rows across
/// Parallel.For, each row walked left to right by a RowRange. The callback runs concurrently for
/// different rows, so it must tolerate parallel calls.
/// </summary>
internal sealed class ParallelRasterizer : ParallelRasterizerBase {
    public void ForEachRegion(System.Drawing.Rectangle region, System.Action<int, int> action, System.Threading.CancellationToken cancellationToken) {
        ParallelRasterizer.RowRange rowRange = new ParallelRasterizer.RowRange() { cellAction = action, left = region.Left };
        int top = region.Top;
        rowRange.right = region.Right;
        int bottom = region.Bottom;
        // Rows run from Top up to but not including Bottom: Top 10 and Height 5 cover rows 10 to
        // 14.
        ParallelFor(top, bottom, new System.Action<int>(rowRange.ProcessRow), cancellationToken);
    }
    public void ParallelFor(int fromInclusive, int toExclusive, System.Action<int> body, System.Threading.CancellationToken cancellationToken) {
        System.Threading.Tasks.Parallel.For(fromInclusive, toExclusive, new System.Threading.Tasks.ParallelOptions() { CancellationToken = cancellationToken }, body);
        // Parallel.For already throws OperationCanceledException when cancelled while running;
        // this line also throws when cancellation arrives just after the loop finishes.
        cancellationToken.ThrowIfCancellationRequested();
    }
    private sealed class ActionCallbacks {
        public System.Action<int> rowAction;
        public System.Action<object> objectAction;
        internal void InvokeRow(object state) {
            rowAction((int)state);
        }
    }
    private sealed class RowRange {
        public int left;
        public System.Action<int, int> cellAction;
        public int right;
        internal void ProcessRow(int row) {
            for (int i = left; i < right; i++) {
                // Columns run from left up to, but not including, right.
                cellAction(i, row);
            }
        }
    }
}
