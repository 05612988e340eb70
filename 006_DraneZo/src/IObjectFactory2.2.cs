/*
 * Factory contract that creates wrapper objects for colors, brushes, gradients, images, pens,
 * paths, regions and matrices, taking System.Drawing types such as RectangleF, PointF, HatchStyle
 * and WrapMode as inputs. Colors travel as ISizeInfo and matrices as TransformSource. The generic
 * Get methods return a reference type T from a wrapper or source.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IObjectFactory2
{
    IBoundsProvider Wrap(object value);

    T Get<T>(IPathBuilder3 builder) where T : class;

    IPathBuilder3 Create(object value);

    IPathBuilder3 CreateDefault();

    ISettingsHolder CreateBrush(ISizeInfo color);

    IHatchPattern CreateHatchBrush(HatchStyle style, ISizeInfo foreColor, ISizeInfo backColor);

    IBoundsBox CreateGradientBrush(RectangleF bounds, ISizeInfo startColor, ISizeInfo endColor);

    IBoundsBox CreateAngledGradient(RectangleF bounds, double angle, bool scalable);

    tyk CreatePathPoint(IPathBuilder3 builder, PointF point);

    IPictureSource CreateImage(byte[] data);

    IPictureSource CreateWrappedImage(byte[] data, WrapMode mode);

    object GetFromBrush(ISizeInfo color);

    ISizeInfo MakeColor(object value);

    ISizeInfo MakeColorFromInt(int argb);

    /// <summary>
    /// Takes four separate channel ints, whereas MakeColorFromInt takes one argb int.
    /// </summary>
    ISizeInfo MakeColorArgb(int alpha, int red, int green, int blue);

    ISizeInfo MakeColorWithAlpha(int alpha, ISizeInfo color);

    ISizeInfo MakeColorRgb(int red, int green, int blue);

    T GetFromMatrix<T>(TransformSource matrix) where T : class;

    TransformSource CreateMatrix(object value);

    /// <summary>
    /// Takes six floats: the four linear terms m11 to m22, then the dx and dy offsets.
    /// </summary>
    TransformSource CreateMatrixFromValues(float m11, float m12, float m21, float m22, float dx, float dy);

    TransformSource CreateIdentityMatrix();

    IPointSource CreatePen(ISizeInfo color, float width);

    txf CreatePath(ISizeInfo color);

    txf CreatePathWithWidth(ISizeInfo color, float width);

    txf CreateRegion(IControllerProvider source);

    txf CreateRegionWithScale(IControllerProvider source, float scale);

    T GetFromPath<T>(txf path) where T : class;

    T GetFromRegion<T>(IControllerProvider source) where T : class;
}
