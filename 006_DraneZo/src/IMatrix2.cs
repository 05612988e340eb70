/// <summary>
/// A fluent builder in which every call returns an IMatrix2 for chaining, used to append or prepend
/// a matrix or page content, rotate or scale about a point, or apply four-coefficient transforms.
/// </summary>
internal interface IMatrix2 : IDocumentBuilder {
    IMatrix2 Append(IVectorMath2 matrix);
    IMatrix2 Prepend(IVectorMath2 matrix);
    IMatrix2 AppendOther(IPageContent other);
    IMatrix2 PrependOther(IPageContent other);
    IMatrix2 RotateAbout(double angle, double x, double y);
    IMatrix2 ScaleAbout(double factor, double x, double y);
    IMatrix2 RotateBy(double angle);
    IMatrix2 ScaleBy(double factor);
    IMatrix2 Transform(double a, double b, double c, double d);
    IMatrix2 Shear(double a, double b, double c, double d);
}
