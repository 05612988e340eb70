/// <summary>
/// Thirteen factory methods, each taking its own spec type, from ShapeSpec through BlockSpec. Every
/// one returns plain object, so callers must cast the result to the type they expect.
/// </summary>
internal interface IObjectFactory
{
    object CreateFromThw(ShapeSpec p0);
    object CreateFromJwn(TableSpec p0);
    object CreateFromKix(ImageSpec p0);
    object CreateFromRks(TextSpec p0);
    object CreateFromDjw(LinkSpec p0);
    object CreateFromXlb(ListSpec p0);
    object CreateFromPhp(PathSpec p0);
    object CreateFromKkd(GroupSpec p0);
    object CreateFromLqi(LayerSpec p0);
    object CreateFromDfd(FieldSpec p0);
    object CreateFromItl(InlineSpec p0);
    object CreateFromJia(AnnotationSpec p0);
    object CreateFromYlv(BlockSpec p0);
}
