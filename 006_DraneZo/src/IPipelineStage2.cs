/// <summary>
/// A processing stage that takes a bitmap source, a target and options, and can clone itself.
/// </summary>
internal interface IPipelineStage2 {
    void Process(BitmapSource source, abhb target, fgo options);
    IPipelineStage2 Clone();
}
