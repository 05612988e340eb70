/// <summary>
/// Disposable tree builder with a settable float opacity and a settable offset held as a tuple of
/// two floats.
/// </summary>
internal interface IOpacityOffset : ITreeBuilder, IToggleSink, System.IDisposable {
    float Opacity();
    void SetOpacity(float opacity);
    System.Tuple<float, float> Offset();
    void SetOffset(System.Tuple<float, float> offset);
}
