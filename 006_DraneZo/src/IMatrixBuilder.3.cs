/// <summary>
/// Fluent builder in which every method returns IMatrixBuilder, so calls chain. With methods take
/// bounds, offsets, scales, six affine coefficients, or rotation and skew bounds. Parameterless
/// steps such as Translate, Rotate, Scale, Shear, Invert, Multiply, Identity, Reverse and Normalize
/// take no arguments, and Begin, Build and Finish complete the set.
/// </summary>
internal interface IMatrixBuilder : IGraphicsFactory
{
    IMatrixBuilder WithBounds(double p0, double p1, double p2, double p3);
    IMatrixBuilder WithOffset(double p0, double p1);
    IMatrixBuilder WithScale(double p0, double p1);
    IMatrixBuilder WithAffine(double p0, double p1, double p2, double p3, double p4, double p5);
    IMatrixBuilder WithRotationBounds(double p0, double p1, double p2, double p3);
    IMatrixBuilder WithSkewBounds(double p0, double p1, double p2, double p3);
    IMatrixBuilder Begin();
    IMatrixBuilder Translate();
    IMatrixBuilder Rotate();
    IMatrixBuilder Scale();
    IMatrixBuilder Shear();
    IMatrixBuilder Invert();
    IMatrixBuilder Multiply();
    IMatrixBuilder Identity();
    IMatrixBuilder Reverse();
    IMatrixBuilder Normalize();
    IMatrixBuilder Build();
    IMatrixBuilder Finish();
}
