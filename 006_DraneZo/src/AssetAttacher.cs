internal sealed class AssetAttacher : GuardedOperation {
    protected override void Execute() {
        // Wraps the context's rectangle bounds in a path and hands the same path object to two
        // state calls in turn.
        GraphicsPath2 path = GraphicsPath2.FromRectangle((GetContext() as RectangleShape).GetBounds());
        GetState().bcrt(path);
        GetState().__n58e73a33f98dd035696287e7(path);
    }
}
