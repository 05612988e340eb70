internal sealed partial class GraphicsFactory {
    /// <summary>
    /// There are no checks, so a and b go straight to the constructor.
    /// </summary>
    public Offset CreateOffset(EvaluationResult a, float b) {
        return new Offset(a, b);
    }
}
