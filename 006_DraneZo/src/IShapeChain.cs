/// <summary>
/// Fluent extension of IGraphicsContext4 in which every method returns IShapeChain, so calls can be
/// chained. It sets fill and stroke samples and mattes, scales and translates on three axes,
/// rotates and skews by an angle, and clips or masks to a rectangle.
/// </summary>
internal interface IShapeChain : IGraphicsContext4
{
    IShapeChain WithFillSamples(ISampleSource samples);

    IShapeChain WithStrokeSamples(ISampleSource samples);

    IShapeChain WithFillMatte(IPageContent matte);

    IShapeChain WithStrokeMatte(IPageContent matte);

    IShapeChain ScaleBy(double x, double y, double z);

    IShapeChain TranslateBy(double x, double y, double z);

    IShapeChain RotateBy(double angle);

    IShapeChain SkewBy(double angle);

    IShapeChain ClipTo(double x, double y, double width, double height);

    IShapeChain MaskWith(double x, double y, double width, double height);
}
