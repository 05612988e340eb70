/// <summary>
/// Builds a path step by step, each call returning an IPathBuilder2 so calls can chain. It applies
/// matrix and offset transforms and their inverses, adds curves and quadratic segments in absolute
/// or relative form, and scales by one factor or rotates by an angle.
/// </summary>
internal interface IPathBuilder2 : IResourceFactory
{
    IPathBuilder2 ApplyMatrix(IImageDecoder matrix);

    IPathBuilder2 ApplyInverseMatrix(IImageDecoder matrix);

    IPathBuilder2 ApplyOffset(IChildCollection offset);

    IPathBuilder2 ApplyInverseOffset(IChildCollection offset);

    IPathBuilder2 CurveTo(double x, double y, double radius);

    IPathBuilder2 CurveToRelative(double x, double y, double radius);

    IPathBuilder2 Scale(double factor);

    IPathBuilder2 Rotate(double angle);

    IPathBuilder2 QuadTo(double x1, double y1, double x2, double y2);

    IPathBuilder2 QuadToRelative(double x1, double y1, double x2, double y2);
}
