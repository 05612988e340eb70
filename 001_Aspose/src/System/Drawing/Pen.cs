/*
 * Describes how lines are stroked: a brush, a width and dash, cap, join and transform settings,
 * which GetSKNative turns into a SkiaSharp stroke paint. The pen keeps its own clone of the brush
 * it is given. Dash style and dash pattern are kept in step: choosing a style installs a preset
 * pattern, and assigning a pattern marks the style Custom or Solid. Cap setters keep each custom
 * cap object in step with its LineCap value, and Clone copies arrays, caps and the transform so
 * the copy shares no mutable state with the original.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Utils;
using SkiaSharp;

namespace System.Drawing
{
    internal sealed class Pen : ICloneable, IDisposable
    {
        public Pen(Brush brush) : this(brush, 1f)
        {
        }

        public Pen(Color color) : this(color, 1f)
        {
        }

        public Pen(Color color, float width) : this(new SolidBrush(color), width)
        {
        }
            
        /// <summary>
        /// All other constructors end here; the brush is cloned so later changes to the caller's
        /// brush do not reach this pen, and the defaults are a solid, flat-capped, mitered stroke
        /// with a new Matrix and an empty compound array.
        /// </summary>
        public Pen(Brush brush, float width)
        {
            this._brush = (Brush)brush.Clone();
            this._width = width;
            this._dashStyle = DashStyle.Solid;
            this._startCap = LineCap.Flat;
            this._dashCap = DashCap.Flat;
            this._endCap = LineCap.Flat;
            this._alignment = PenAlignment.Center;
            this._lineJoin = LineJoin.Miter;
            this._miterLimit = 10f;
            this._transform = new Matrix();
            this._dashPattern = gDashPatternSolid;
            this._compoundArray = new float[0];
        }

        public PenAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        public Brush Brush
        {
            get { return _brush;}
        }

        /// <summary>
        /// Reports one representative colour per brush kind: the first gradient colour for a linear
        /// gradient, the foreground for a hatch and the centre colour for a path gradient; a
        /// TextureBrush or any other brush throws ArgumentException.
        /// </summary>
        public Color Color
        {
            get
            {
                if (_brush is SolidBrush)
                {
                    return ((SolidBrush) _brush).Color;
                }
                else if (_brush is LinearGradientBrush)
                {
                    return ((LinearGradientBrush) _brush).Color1;
                }
                else if (_brush is HatchBrush)
                {
                    return ((HatchBrush) _brush).ForegroundColor;
                }
                else if (_brush is PathGradientBrush)
                {
                    return ((PathGradientBrush) _brush).CenterColor;
                }
                else
                    throw new ArgumentException();
            }
        }


        public DashCap DashCap
        {
            get
            {
                return _dashCap;
            }

            set
            {
                _dashCap = value;
            }
        }

        public float DashOffset
        {
            get { return _dashOffset; }
            set { _dashOffset = value; }
        }

        /// <summary>
        /// Values are multiples of the pen width, so {3, 1} on a 2-unit pen draws 6-unit dashes
        /// with 2-unit gaps. Assigning null sets the style to Solid, and GetSKNative then applies
        /// no dash effect.
        /// </summary>
        public float[] DashPattern
        {
            get { return _dashPattern; }
            set 
            {
                _dashPattern = value;
                _dashStyle = (_dashPattern == null) ? DashStyle.Solid : DashStyle.Custom;
            }
        }

        public DashStyle DashStyle
        {
            get
            {
                return _dashStyle;
            }
            // Each preset replaces the pattern; Custom and any other value fall back to the empty
            // solid pattern, so a custom pattern has to be assigned through DashPattern after the
            // style is set.
            set
            {
                _dashStyle = value;
                switch (value)
                {
                    case DashStyle.Solid:
                        _dashPattern = gDashPatternSolid;
                        break;
                    case DashStyle.Dash:
                        _dashPattern = gDashPatternDash;
                        break;
                    case DashStyle.Dot:
                        _dashPattern = gDashPatternDot;
                        break;
                    case DashStyle.DashDot:
                        _dashPattern = gDashPatternDashDot;
                        break;
                    case DashStyle.DashDotDot:
                        _dashPattern = gDashPatternDashDotDot;
                        break;
                    default:
                        _dashPattern = gDashPatternSolid;
                        break;
                }
            }
        }

        public LineCap StartCap
        {
            get { return _startCap; }
            // Any non-custom cap drops the stored custom cap object, so CustomStartCap reads null
            // afterwards.
            set
            {
                if (value != LineCap.Custom)
                {
                    _startCustomLineCap = null;
                }
                _startCap = value; 
            }
        }

        public LineCap EndCap
        {
            get { return _endCap; }
            set 
            {
                if (value != LineCap.Custom)
                {
                    _endCustomLineCap = null;
                }
                _endCap = value; 
            }
        }

        public LineJoin LineJoin
        {
            get { return _lineJoin; }
            set { _lineJoin = value; }
        }

        public float MiterLimit
        {
            get { return _miterLimit; }
            set { _miterLimit = value; }
        }

        public float[] CompoundArray
        {
            get { return _compoundArray; }
            set { _compoundArray = value; }
        }

        public CustomLineCap CustomStartCap
        {
            get { return _startCustomLineCap; }
            set
            {
                _startCustomLineCap = value;
                _startCap = LineCap.Custom;
            }
        }

        public CustomLineCap CustomEndCap
        {
            get { return _endCustomLineCap; }
            set
            {
                _endCustomLineCap = value;
                _endCap = LineCap.Custom;
            }
        }

        public PenType PenType
        {
            get
            {
                if (_brush is SolidBrush)
                {
                    return PenType.SolidColor;
                }
                else if (_brush is LinearGradientBrush)
                {
                    return PenType.LinearGradient;
                }
                else if (_brush is TextureBrush)
                {
                    return PenType.TextureFill;
                }
                else if (_brush is HatchBrush)
                {
                    return PenType.HatchFill;
                }
                else if (_brush is PathGradientBrush)
                {
                    return PenType.PathGradient;
                }
                else
                    throw new ArgumentException("invalid brush");
            }
        }

        public Matrix Transform
        {
            get{return _transform;}
            // Copies into the pen's own matrix instead of storing the argument, so later changes
            // to the caller's matrix do not affect the pen.
            set { value.CopyTo(_transform); }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Goes through the property setters so that custom cap objects are cleared when a standard
        /// cap is chosen.
        /// </summary>
        public void SetLineCap(LineCap startCap, LineCap endCap, DashCap dashCap)
        {
            this.StartCap = startCap;
            this.EndCap = endCap;
            this.DashCap = dashCap;
        }
        #region ICloneable Members

        /// <summary>
        /// The constructor sets defaults and each setting is then copied over; arrays, custom caps
        /// and the transform are duplicated so neither pen can change the other.
        /// </summary>
        public object Clone()
        {
            Pen pen = new Pen((Brush) _brush.Clone(), _width);
            pen._alignment = _alignment;
            pen._dashCap = _dashCap;
            pen._dashOffset = _dashOffset;
            pen._dashStyle = _dashStyle;
            pen._endCap = _endCap;
            pen._lineJoin = _lineJoin;
            pen._miterLimit = _miterLimit;
            if (_dashPattern != null)
            {
                pen._dashPattern= new float[_dashPattern.Length];
                Array.Copy(_dashPattern, pen._dashPattern, _dashPattern.Length);
            }
            if (_compoundArray != null)
            {
                pen._compoundArray = new float[_compoundArray.Length];
                Array.Copy(_compoundArray, pen._compoundArray, _compoundArray.Length);
            }
            if(CustomStartCap != null)
            {
                pen._startCustomLineCap = (CustomLineCap)_startCustomLineCap.Clone();
            }
            if(CustomEndCap != null)
            {
                pen._endCustomLineCap = (CustomLineCap)_endCustomLineCap.Clone();
            }

            if(_transform != null)
            {
                pen._transform = _transform.Clone();
            }
            pen._startCap = _startCap;
            return pen;
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
        public SKPaint GetSKNative()
        {
            // Starts from the paint the brush produces and turns it into a stroke of the pen's
            // width.
            SKPaint paint = _brush.GetSKNative();
            paint.IsStroke = true;
            paint.StrokeWidth = _width;
            paint.StrokeMiter = _miterLimit;
            paint.StrokeJoin = ConvertUtil.LineJoinToSKStrokeJoin(_lineJoin);
            // SKPaint has a single cap for both ends of a stroke, so only the end cap is mapped
            // and the start cap is not used here.
            paint.StrokeCap = ConvertUtil.LineCapToSKStrokeCap(_endCap);
            if (_dashPattern != null)
            {
                float[] dashArray = new float[_dashPattern.Length];
                for (int i = 0; i < _dashPattern.Length; i++)
                {
                    // With a flat cap each entry is simply scaled by the width.
                    if (_endCap == LineCap.Flat)
                    {
                        dashArray[i] = _dashPattern[i]*_width;
                    }
                    else{
                        // Round and square caps extend each dash by half the width at both ends,
                        // so even-index dashes are shortened by one width and odd-index gaps
                        // lengthened by one, keeping the visible spacing. For Dash {3, 1} at width
                        // 2 this gives {4, 4} instead of {6, 2}; for Dot {1, 1} the dash becomes 0
                        // and only the caps draw a dot.
                        if ((i&1)== 0)
                        {
                            dashArray[i] = _dashPattern[i] * _width - _width;
                            // A pattern entry below 1 would give a negative length, so it is
                            // clamped to zero.
                            if (dashArray[i] < 0)
                            {
                                dashArray[i] = 0;
                            }
                        }
                        else
                        {
                            dashArray[i] = _dashPattern[i] * _width + _width;
                        }
                    }
                }
                // The offset is also in pen widths, so it is scaled the same way as the pattern.
                paint.PathEffect = SKPathEffect.CreateDash(dashArray, _dashOffset * _width);
            }
            return paint;
        }

        /// <summary>
        /// Preset patterns in pen widths, shared by every pen using that style; DashPattern returns
        /// the stored array itself, while Clone gives the copy a fresh array. The solid preset is
        /// empty.
        /// </summary>
        private static readonly float[] gDashPatternSolid = new float[] { };
        private static readonly float[] gDashPatternDash = new float[] { 3, 1 };
        private static readonly float[] gDashPatternDot = new float[] { 1, 1 };
        private static readonly float[] gDashPatternDashDot = new float[] { 3, 1, 1, 1 };
        private static readonly float[] gDashPatternDashDotDot = new float[] { 3, 1, 1, 1, 1, 1 };

        private Brush _brush;
        private DashStyle _dashStyle;
        private DashCap _dashCap;
        private LineCap _startCap;
        private LineCap _endCap;
        private LineJoin _lineJoin;
        private PenAlignment _alignment;
        private Matrix _transform;
        private float _width;
        private float _dashOffset;
        private float[] _dashPattern;
        private float[] _compoundArray;
        private float _miterLimit;
        CustomLineCap _startCustomLineCap;
        CustomLineCap _endCustomLineCap;
    }
}
