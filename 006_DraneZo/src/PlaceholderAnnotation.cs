using DraneZo.Annotations;

/// <summary>
/// An annotation that renders and visits nothing and always reports an unknown type.
/// </summary>
internal sealed class PlaceholderAnnotation : DraneZo.Annotations.Annotation
{
    public override void Accept(AnnotationSelector selector)
    {
    }

    public override AnnotationType AnnotationType => AnnotationType.Unknown;
}
