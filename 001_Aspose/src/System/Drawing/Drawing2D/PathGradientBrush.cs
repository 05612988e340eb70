using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using SkiaSharp;

namespace System.Drawing.Drawing2D
{
    //
    // 摘要:
    //     Represents a brush.
    //

    internal class PathGradientBrush : Brush
    {
        private GraphicsPath _graphicsPath;

        private Color _centerColor;

        private Color[] _surroundColors;

        private ColorBlend _colorBlend;

        private PointF _centerPoint;

        private PointF _focusscales;

        private WrapMode _wrapmode;

        /// <summary>
        /// Defaults to 1; only the two-argument constructor sets another value, and Clone copies
        /// it.
        /// </summary>
        private int _type = 1;

        /// <summary>
        /// Tells an explicitly set CenterColor apart from the default, so GetSKNative can fall back
        /// to white when no center color was given.
        /// </summary>
        private bool _isCenterColorSet = false;

        /// <summary>
        /// Used only by Clone, which fills every copied field itself.
        /// </summary>
        private PathGradientBrush()
        {
        }

        //
        // 摘要:
        //     Initializes a new instance of the System.Drawing.Drawing2D.PathGradientBrush
        //     class with the specified System.Drawing.Drawing2D.GraphicsPath object.
        //
        // 参数:
        //   path:
        //     A System.Drawing.Drawing2D.GraphicsPath object that defines a closed area of
        //     the drawing surface. The edge of the closed area defines the boundary of this
        //     System.Drawing.Drawing2D.PathGradientBrush object.
        public PathGradientBrush(GraphicsPath path)
        {
            _graphicsPath = path;
        }

        public PathGradientBrush(GraphicsPath path, int type)
        {
            _graphicsPath = path;
            _type = type;
        }

        //
        // 摘要:
        //     Initializes a new instance of the System.Drawing.Drawing2D.PathGradientBrush
        //     class with the specified array of points.
        //
        // 参数:
        //   points:
        //     An array of System.Drawing.PointF structures that defines a polygon. The polygon
        //     defines the boundary of this System.Drawing.Drawing2D.PathGradientBrush object.
        public PathGradientBrush(PointF[] points)
        {
            _graphicsPath=new GraphicsPath();
            _graphicsPath.AddPolygon(points);
        }

        //
        // 摘要:
        //     Gets the type.
        //
        // 返回结果:
        //     The type.
        public int Type
        {
            get
            {
                return _type;
            }
        }

        //
        // 摘要:
        //     Gets the graphics path.
        //
        // 返回结果:
        //     The graphics path.
        public GraphicsPath GraphicsPath
        {
            get
            {
                return _graphicsPath;
            }
        }


        //
        // 摘要:
        //     Gets or sets the color at the center of the path gradient.
        //
        // 返回结果:
        //     The color.
        public Color CenterColor
        {
            get
            {
                return _centerColor;
            }
            set
            {
                _centerColor = value;
                _isCenterColorSet = true;
            }
        }

        //
        // 摘要:
        //     Specifies the center point for the System.Drawing.Drawing2D.PathGradientBrush.
        //
        // 返回结果:
        //     The point.
        public PointF CenterPoint
        {
            get
            {
                return _centerPoint;
            }
            set
            {
                _centerPoint = value;
            }
        }

        // 
        // 摘要:
        //     Gets or sets the focus scales.
        //
        // 返回结果:
        //     The point.
        public PointF FocusScales
        {
            get
            {
                return _focusscales;
            }
            set
            {
                _focusscales = value;
            }
        }

        //
        // 摘要:
        //     Gets or sets the colors and positions that define a multicolor gradient pattern.
        //
        // 返回结果:
        //     An object that encapsulates arrays of colors and positions that define a multicolor
        //     gradient pattern.
        public ColorBlend InterpolationColors
        {
            get
            {
                return _colorBlend;
            }
            set
            {
                _colorBlend = value;
            }
        }

        //
        // 摘要:
        //     Gets a bounding rectangle for this System.Drawing.Drawing2D.PathGradientBrush
        //     object.
        //
        // 返回结果:
        //     A System.Drawing.RectangleF structure that represents a bounding rectangle for
        //     this System.Drawing.Drawing2D.PathGradientBrush object.
        public RectangleF Rectangle
        {
            get
            {
                return this._graphicsPath.GetBounds();
            }
        }

        //
        // 摘要:
        //     Gets or sets the surrounding colors.
        //
        // 返回结果:
        //     The colors.
        public Color[] SurroundColors
        {
            get
            {
                return _surroundColors;
            }
            set
            {
                _surroundColors = value;
            }
        }

        //
        // 摘要:
        //     Gets or sets a copy of the System.Drawing.Drawing2D.Matrix object that defines
        //     a linear transformation for this System.Drawing.Drawing2D.PathGradientBrush
        //     object.
        //
        // 返回结果:
        //     A copy of the System.Drawing.Drawing2D.Matrix object that defines a linear transformation
        //     for this System.Drawing.Drawing2D.PathGradientBrush object.
        //
        // 异常:
        //   System.ArgumentNullException:
        //     The specified System.Drawing.Drawing2D.Matrix is null.
        public Matrix Transform
        {
            get
            {
                return _transformmatrix.Clone();
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Transform");
                _transformmatrix = value.Clone();
            }
        }

        //
        // 摘要:
        //     Gets or sets a System.Drawing.Drawing2D.WrapMode enumeration that indicates
        //     the wrap mode for this System.Drawing.Drawing2D.PathGradientBrush object.
        //
        // 返回结果:
        //     A System.Drawing.Drawing2D.WrapMode enumeration that indicates the wrap mode for
        //     this System.Drawing.Drawing2D.PathGradientBrush object.
        public WrapMode WrapMode
        {
            get
            {
                return _wrapmode;
            }
            set
            {
                _wrapmode = value;
            }
        }

        //
        // 摘要:
        //     Creates an exact copy of this System.Drawing.Drawing2D.PathGradientBrush object.
        //
        // 返回结果:
        //     The System.Drawing.Drawing2D.PathGradientBrush object this method creates, cast
        //     as an System.Object object.
        public override object Clone()
        {
            // A null blend stays null in the copy; the path, blend and matrix are cloned rather
            // than shared with this brush.
            PathGradientBrush pathGradientBrush = new PathGradientBrush();
            pathGradientBrush._centerColor = _centerColor;
            pathGradientBrush._isCenterColorSet = _isCenterColorSet;
            pathGradientBrush._surroundColors = (Color[])_surroundColors?.Clone();
            pathGradientBrush._centerPoint = _centerPoint;
            pathGradientBrush._focusscales = _focusscales;
            if (_colorBlend != null)
            {
                pathGradientBrush._colorBlend = (ColorBlend)_colorBlend.Clone();

            }
            pathGradientBrush._graphicsPath = (GraphicsPath)_graphicsPath.Clone();
            pathGradientBrush._type = _type;
            pathGradientBrush._wrapmode = _wrapmode;
            pathGradientBrush._transformmatrix = _transformmatrix.Clone();

            return pathGradientBrush;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so every instance, including one
        /// made by the private constructor, starts with a non-null matrix and Transform never reads
        /// null.
        /// </summary>
        private Matrix _transformmatrix = new Matrix();

        /// <summary>
        /// Maps the brush to a Skia radial gradient centered on the path's bounding box, with
        /// radius half the box width; the height is not used. Example: bounds 0,0,200,100 give
        /// center (100,50) and radius 100. Only two path shapes are handled: a path with any Bezier
        /// point, and a closed four-point polygon. Any other path throws NotImplementedException.
        /// </summary>
        public override SKPaint GetSKNative()
        {
            SKPaint paint = new SKPaint();
            RectangleF rect = _graphicsPath.GetBounds();
            SKShader shader;

            // UTF-8 decoding keeps bytes below 0x80 as the same character, so this is true when
            // some point type equals 3, the GDI+ Bezier type.
            if (System.Text.Encoding.UTF8.GetString(_graphicsPath.PathTypes).Contains("\u0003"))//With curve
            {
                if (_colorBlend != null)
                {
                    // Positions is read with the same indices as Colors, so it needs at least as
                    // many entries or the loop throws IndexOutOfRangeException.
                    int length = _colorBlend.Colors.Length;
                    SKColor[] colors = new SKColor[length];
                    float[] pos = new float[length];
                    // Path-gradient blend positions run from the boundary (0) to the center (1),
                    // while Skia's radial positions run from the center outward. So the stops are
                    // read back to front and each position p becomes 1 - p. Example: colors A, B,
                    // C at 0, 0.4, 1 become C, B, A at 0, 0.6, 1.
                    bool reverse = true;
                    for (int i = 0; i < _colorBlend.Colors.Length; i++)
                    {
                        int vi = i;
                        if (reverse)
                        {
                            vi = length - 1 - i;
                        }
                        colors[i] = _colorBlend.Colors[vi].GetSKNative();
                        float vpos = _colorBlend.Positions[vi];
                        pos[i] = reverse ? 1f - vpos : vpos;
                    }

                    // Adjacent equal positions are pushed 0.01 apart and clamped to 0..1. Example:
                    // 0, 0.5, 0.5, 1 becomes 0, 0.49, 0.51, 1, and a leading 0, 0 becomes 0, 0.01.
                    // Each comparison sees values already moved by the step before it.
                    for (int i = 0; i < pos.Length - 1; i++)
                    {
                        if (pos[i] == pos[i + 1])
                        {
                            pos[i] -= 0.01f;
                            pos[i + 1] += 0.01f;
                            if (pos[i] < 0f)
                            {
                                pos[i] = 0f;
                            }
                            if (pos[i + 1] > 1f)
                            {
                                pos[i + 1] = 1f;
                            }
                        }
                    }

                    var pointsrect = rect.GetSKNative();
                    SKPoint mid = new SKPoint(pointsrect.MidX, pointsrect.MidY);
                    shader = SKShader.CreateRadialGradient(mid, (float)rect.Width / 2f, colors, pos, SKShaderTileMode.Clamp, _transformmatrix.GetSKNative());

                    paint.Shader = shader;
                    return paint;

                }
                else
                {
                    // Without a blend the gradient runs from the center color, or white when none
                    // was set, at the middle to white at the edge.
                    SKColor color1 = new SKColor(255, 255, 255);
                    if (_isCenterColorSet)
                    {
                        color1 = _centerColor.GetSKNative();
                    }
                    var pointsrect = rect.GetSKNative();
                    SKPoint mid = new SKPoint(pointsrect.MidX, pointsrect.MidY);
                    shader = SKShader.CreateRadialGradient(mid, (float)rect.Width / 2f, new SKColor[] { color1, new SKColor(255, 255, 255) }, null, SKShaderTileMode.Clamp, _transformmatrix.GetSKNative());

                    paint.Shader = shader;
                    return paint;
                }
            }
            else if (_graphicsPath.PointCount == 4 && _graphicsPath.PathTypes[0] == 0 && _graphicsPath.PathTypes[1] == 1 && _graphicsPath.PathTypes[2] == 1 && _graphicsPath.PathTypes[3] == 129)//Closed without curve
            {
                // Reached only for exactly four points typed start, line, line, and line with the
                // close flag (1 | 0x80 = 129), a closed quadrilateral. The body maps colors the
                // same way as the curve case.
                if (_colorBlend != null)
                {
                    int length = _colorBlend.Colors.Length;
                    SKColor[] colors = new SKColor[length];
                    float[] pos = new float[length];
                    bool reverse = true;
                    for (int i = 0; i < _colorBlend.Colors.Length; i++)
                    {
                        int vi = i;
                        if (reverse)
                        {
                            vi = length - 1 - i;
                        }
                        colors[i] = _colorBlend.Colors[vi].GetSKNative();
                        float vpos = _colorBlend.Positions[vi];
                        pos[i] = reverse ? 1f - vpos : vpos;
                    }

                    for (int i = 0; i < pos.Length - 1; i++)
                    {
                        if (pos[i] == pos[i + 1])
                        {
                            pos[i] -= 0.01f;
                            pos[i + 1] += 0.01f;
                            if (pos[i] < 0f)
                            {
                                pos[i] = 0f;
                            }
                            if (pos[i + 1] > 1f)
                            {
                                pos[i + 1] = 1f;
                            }
                        }
                    }

                    var pointsrect = rect.GetSKNative();
                    SKPoint mid = new SKPoint(pointsrect.MidX, pointsrect.MidY);
                    shader = SKShader.CreateRadialGradient(mid, (float)rect.Width / 2f, colors, pos, SKShaderTileMode.Clamp, _transformmatrix.GetSKNative());

                    paint.Shader = shader;
                    return paint;

                }
                else
                {
                    SKColor color1 = new SKColor(255, 255, 255);
                    if (_isCenterColorSet)
                    {
                        color1 = _centerColor.GetSKNative();
                    }
                    var pointsrect = rect.GetSKNative();
                    SKPoint mid = new SKPoint(pointsrect.MidX, pointsrect.MidY);
                    shader = SKShader.CreateRadialGradient(mid, (float)rect.Width / 2f, new SKColor[] { color1, new SKColor(255, 255, 255) }, null, SKShaderTileMode.Clamp, _transformmatrix.GetSKNative());

                    paint.Shader = shader;
                    return paint;
                }
            }
            else
            {
                // Open paths, other point counts and other point-type sequences are not mapped.
                throw new NotImplementedException();
            }
        }
    }
}
