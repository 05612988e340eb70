/// <summary>
/// Annotation whose type is Unknown. Its Accept does nothing, so visitors are never called for it.
/// </summary>
internal sealed class UnknownAnnotation : DraneZo.Annotations.Annotation
{
    public override void Accept(global::DraneZo.Annotations.AnnotationSelector visitor)
    {
    }

    public override global::DraneZo.Annotations.AnnotationType AnnotationType => global::DraneZo.Annotations.AnnotationType.Unknown;
}
