/// <summary>
/// Receiver that takes one aato annotation per AddAnnotation call.
/// </summary>
internal interface IAnnotationSink {
    void AddAnnotation(aato annotation);
}
