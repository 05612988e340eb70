internal sealed partial class GraphicsFactory {
    /// <summary>
    /// The colour is not null-checked.
    /// </summary>
    public Wrapper CreateWrapper(Color2 a) {
        return new Wrapper(a);
    }
}
