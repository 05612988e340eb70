/// <summary>
/// Disposable tree builder with settable width and height that loads window states from any
/// enumerable.
/// </summary>
internal interface IStreamCursor : ITreeBuilder, IToggleSink, System.IDisposable, IItemSource2 {
    int Width();
    void SetWidth(int width);
    int Height();
    void SetHeight(int height);
    void Load(System.Collections.Generic.IEnumerable<IWindowState> states);
}
