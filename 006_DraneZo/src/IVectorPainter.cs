/*
 * Disposable painter contract exposing drawing parameters: start and end points, graphics state,
 * many bkd measures such as scale, rotation, skew, radius and spacing, float width, opacity,
 * tension and weight, dashes, matrices, a clip, and several CssValue styles.
 */
using System;
using System.Drawing;

[ComponentVersion(AttributeTarget.Version2)]
internal interface IVectorPainter : IDisposable
{
    IGraphicsState StartPoint();

    IGraphicsState EndPoint();

    /// <summary>
    /// Transform and TransformInverse take the same IResourceScope and both return an IColorBase.
    /// </summary>
    IColorBase Transform(IResourceScope scope);

    IColorBase TransformInverse(IResourceScope scope);

    IGraphicsState4 GraphicsState();

    bkd Basis();

    bkd Origin();

    IPatternStyle Style();

    float Width();

    IBorder Fill();

    bkd Stroke();

    float[] Dashes();

    bkd Scale();

    bkd Rotation();

    bkd Skew();

    bkd Center();

    bkd Offset();

    bkd Angle();

    bkd Radius();

    bkd Anchor();

    bkd Extent();

    bkd Bounds();

    bkd Spacing();

    CssValue Brush();

    bkd Gap();

    float Opacity();

    float Tension();

    float Weight();

    CssValue Pen();

    ArrayAccessNode Matrix();

    ArrayAccessNode InverseMatrix();

    ArrayAccessNode Clip();

    CssValue Shadow();

    rdi Blend();

    CssValue Highlight();

    CssValue Outline();

    CssValue Tint();
}
