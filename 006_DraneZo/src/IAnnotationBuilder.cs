/// <summary>
/// Eighteen CreateAnnotation overloads, each returning an AnnotationResult. They differ by first
/// argument, a PageResourceHost or an AnnotationTarget, and by spec type: LinkSpec, TextSpec,
/// ShapeSpec, StampSpec, ContentSpec, MarkupSpec or WidgetSpec. Every spec type has a
/// host-plus-name form and a target-plus-name form. LinkSpec, StampSpec, ContentSpec and WidgetSpec
/// also have a target form that takes an IPackageStore instead of a name. For those four, a call on
/// a target with a literal null third argument does not compile, because string and IPackageStore
/// are both candidates and neither is more specific.
/// </summary>
internal interface IAnnotationBuilder
{
    AnnotationResult CreateAnnotation(PageResourceHost host, LinkSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, LinkSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, LinkSpec spec, IPackageStore store);
    AnnotationResult CreateAnnotation(PageResourceHost host, TextSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, TextSpec spec, string name);
    AnnotationResult CreateAnnotation(PageResourceHost host, ShapeSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, ShapeSpec spec, string name);
    AnnotationResult CreateAnnotation(PageResourceHost host, StampSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, StampSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, StampSpec spec, IPackageStore store);
    AnnotationResult CreateAnnotation(PageResourceHost host, ContentSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, ContentSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, ContentSpec spec, IPackageStore store);
    AnnotationResult CreateAnnotation(PageResourceHost host, MarkupSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, MarkupSpec spec, string name);
    AnnotationResult CreateAnnotation(PageResourceHost host, WidgetSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, WidgetSpec spec, string name);
    AnnotationResult CreateAnnotation(AnnotationTarget target, WidgetSpec spec, IPackageStore store);
}
