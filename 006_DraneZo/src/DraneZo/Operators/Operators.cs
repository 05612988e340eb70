using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set pattern of dash-dot or solid lines drawn.
    /// </summary>
    /// <remarks>
    /// The pattern array consists of the lengths of the dashes and gaps. 
    /// The values in the pattern array indicate alternate lengths of dashes and gaps 
    /// starting with a dash. For example, the array [6 4 2] is equivalent to the 
    /// array [6 4 2 6 4 2] - it includes pattern gaps with a length of 2. 
    /// The array is a repeating pattern and can be re-initialized as needed. 
    /// An array of [10] is equivalent to an array of [10 10].</remarks>
    public class SetDash : Operator
    {
        private int _Phase;
        private int[] _Pattern = new int[0];

        internal SetDash(int recordOrder, DashOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Initializes a new instance of the SetDash class.
        /// </summary>
        /// <param name="pattern">Array of lengths (black length, white length, ...) of the dash sequence</param>
        /// <param name="phase">Value of the <c>phase</c> operand in PDF specification</param>
        public SetDash(int[] pattern, int phase)
            : base(-1, null)
        {
            // The array is stored by reference, so a later change by the caller to its elements
            // changes this operator's pattern too.
            _Pattern = pattern;
            _Phase = phase;
        }

        /// <summary>
        /// Array that defines the pattern of dashes and gaps used to stroke paths.
        /// It shall be specified by an array and a dash phase, as described in APendix A.2.
        /// </summary>
        /// <remarks>
        /// The elements of the dash array are numbers that specify the lengths of 
        /// alternating dashes and gaps; 
        /// the numbers must be nonnegative and not all zero.
        /// For example, the array in PDF language [3 5] means 3 units dash, 
        /// 5 units gap, 3 units dash, 5 units gap, and so on.
        /// </remarks>
        public int[] Pattern { get { return _Pattern; } set { _Pattern = value; } }

        /// <summary>
        /// Phase operand in the PDF specification.
        /// </summary>
        /// <remarks>
        /// The phase shall specify the distance into the dash pattern at which to start the dash.
        /// </remarks>
        public int Phase { get { return _Phase; } set { _Phase = value; } }

        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A <c>string</c> displaying values of this object.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (int i in _Pattern)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                sb.Append(i);
            }

            // Pattern [3 5] with phase 2 gives "SetDash[Pattern='3 5', Phase='2']". An empty
            // pattern gives Pattern=''.
            return String.Format("SetDash[Pattern='{0}', Phase='{1}']", sb.ToString(), _Phase);
        }

        private void Init(DashOperatorData rawoperator)
        {
            // Operand 0 is the dash array and operand 1 the phase. Missing operands leave the
            // defaults of an empty pattern and phase 0.
            if (rawoperator.Parameters.Count > 0)
            {
                IItemList patternParam = rawoperator.Parameters[0] as IItemList;
                _Pattern = new int[patternParam.Count];
                for (int i = 0; i < patternParam.Count; i++)
                {
                    // Elements are stored as integers through GetInt, so fractional dash lengths
                    // in the content are not kept as fractions.
                    _Pattern[i] = (patternParam[i] as INumericValue).GetInt();
                }
            }

            if (rawoperator.Parameters.Count > 1)
            {
                INumericValue phaseParam = rawoperator.Parameters[1] as INumericValue;

                _Phase = phaseParam.GetInt();
            }
        }

        /// <summary>
        /// This writes the operands as parsed, not the current Pattern and Phase, so property edits
        /// are not seen here and only reach output through GetRenderOperator. When RawOperator is
        /// not a DashOperatorData, as for the public constructor, nothing is appended.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            DashOperatorData rawoperator = RawOperator as DashOperatorData;
            if (rawoperator != null)
            {
                // Operands are written in their parsed order, pattern first and phase second, and
                // the operator keyword follows them as content syntax requires.
                for (int i = 0; i < rawoperator.Parameters.Count; i++)
                {
                    content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue(rawoperator.Parameters[i])));
                }
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            double[] pattern;
            // A null or empty Pattern both become an empty array, so the render operator always
            // gets a non-null array. [3 5] becomes [3.0 5.0].
            if (Pattern != null && Pattern.Length != 0)
            {
                pattern = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                {
                    pattern[i] = Pattern[i];
                }
            }
            else
            {
                pattern = new double[0];
            }

            return new DashOperatorData(pattern, _Phase, OperandFormat);
        }

    }

    /// <summary>
    /// Flatness determines the precision with which curves are rendered on the output device. 
    /// This number is simply the tolerance specifying the maximum permitted 
    /// distance in device pixels between the mathematically correct path and 
    /// an approximation constructed from straight line segments.
    /// </summary>
    public class SetFlat : Operator
    {
        private double _Flatness;


        /// <summary>
        /// Initializes a new instance of the SetFlat class.
        /// </summary>
        /// <param name="flatness">The maximum error tolerance value.</param>
        public SetFlat(double flatness)
            : base(-1, null)
        {
            _Flatness = flatness;
        }

        internal SetFlat(int recordOrder, FlatnessOperatorData rawoperator) : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Gets or sets flatness of the path.
        /// A number in the range 0 to 100; a value of 0 specifies the output device’s default flatness tolerance.
        /// </summary>
        public double Flatness { get { return _Flatness; } set { _Flatness = value; } }

        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void Init(FlatnessOperatorData rawoperator)
        {
            // The tolerance is read as a double with no range check, so values outside 0..100 are
            // kept as given.
            _Flatness = rawoperator.FlatnessTolerance.GetDouble();
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new FlatnessOperatorData(_Flatness);
        }

        /// <summary>
        /// This writes the parsed tolerance, not the current Flatness, and appends nothing when the
        /// operator was built with the public constructor.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            FlatnessOperatorData rawoperator = RawOperator as FlatnessOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.FlatnessTolerance)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }
    }

    /// <summary>
    /// Set the characters parameters <c>dictionary</c> to be used for processing 
    //  of subsequent characters in a Type 3 font.
    /// </summary>
    /// <remarks>
    /// This operator is used for processing of subsequent characters in a type 3 font.
    /// <para>
    /// <c>wx</c> and <c>wy</c> specify the horizontal or vertical displacements to be 
    /// applied when the <c>TextFiledShowOperator</c> is rendered
    /// </para><para>
    /// <c>llx</c> and <c>lly</c> specify the lower left x and y coordinate of the 
    /// glyph's bounding box
    /// </para><para>
    /// <c>urx</c> and <c>ury</c> upper right x and y coordinate of the glyph's bounding box.
    /// </para></remarks>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        internal List<PdfObject> _GlyphsAndPositions;
        private string _TextValue;
        private IEnumerable<GlyphPosition> _GlyphPositions;

        internal SetGlyphsPositionShowText(int recordOrder, ShowTextOperatorData operand)
            : base(recordOrder, operand)
        {
            Init(operand);
        }

        /// <summary>
        /// Initializes a new instance of the SetGlyphsPositionShowTextOperator class.
        /// </summary>
        /// <param name="glyphPositions">An array of values specifying the widths of the character.</param>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions)
            : base(-1, null)
        {
            // The sequence is kept as given and enumerated each time ToString and
            // GetRenderOperator run, so a lazy sequence is evaluated again on every call.
            _GlyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets glyphs and positions to show texts.
        /// </summary>
        public IEnumerable<GlyphPosition> GlyphPositions { get { return _GlyphPositions; } }

        /// <summary>
        /// Gets text to be shown.
        /// </summary>
        public override string Text
        {
            get
            {
                return _TextValue;
            }
        }

        private void Init(ShowTextOperatorData operand)
        {
            _GlyphsAndPositions = new List<PdfObject>();
            List<GlyphPosition> glyphPositions = new List<GlyphPosition>();
            _GlyphPositions = glyphPositions;

            if (operand.Parameter != null)
            {
                IItemList sourceParams = operand.Parameter;

                if (sourceParams != null)
                {
                    string text = null;

                    double pos = 0;
                    // Each string operand becomes the pending glyph text and each number closes
                    // it, so ("Ab" -120 "c") yields ("Ab", -120) and ("c") with no position. A
                    // string directly followed by another string gets a GlyphPosition entry with
                    // no position.
                    foreach (PdfObject param in sourceParams)
                    {
                        _GlyphsAndPositions.Add(param);

                        if (param.PfaString() != null)
                        {
                            if (text != null)
                            {
                                glyphPositions.Add(new GlyphPosition(text));
                            }
                            text = param.PfaString().GetLocalName();
                        }

                        // A number with no pending string only updates pos and adds no entry, so a
                        // leading number or two numbers in a row never appear in GlyphPositions.
                        if (param.PfaNumber() != null)
                        {
                            pos = param.PfaNumber().GetDouble();

                            if (text != null)
                            {
                                glyphPositions.Add(new GlyphPosition(text, pos));
                                text = null;
                            }
                        }
                    }

                    // A trailing string with no number after it is kept as a glyph without a
                    // position, and HasPosition tells the two kinds apart.
                    if (text != null)
                    {
                        glyphPositions.Add(new GlyphPosition(text));
                    }
                }
            }

            {
                // Text joins every string operand in order and skips the numbers, so ("Ab" -120
                // "c") gives "Abc". With no string operands it is an empty string. The public
                // constructor never sets it, so Text is null there.
                StringBuilder textBuilder = new StringBuilder();

                foreach (PdfObject param in _GlyphsAndPositions)
                {
                    if (param.IsPfaStringInstance())
                    {
                        textBuilder.Append(param.PfaString().ToString());
                    }
                }

                _TextValue = textBuilder.ToString();
            }
        }

        /// <summary>
        /// This writes the parsed operand list, not the current GlyphPositions. Nothing is appended
        /// when the operator was built from positions.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            ShowTextOperatorData rawoperator = RawOperator as ShowTextOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue(rawoperator.Parameter)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }

        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A <c>string</c> displaying values of this operator.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Parsed instances print the raw operands, quoting strings and printing only valid
            // numbers, and skip any other kind of operand. Instances built from positions print
            // text and position pairs instead.
            if (_GlyphsAndPositions != null)
            {
                foreach (PdfObject param in _GlyphsAndPositions)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    if (param.IsPfaStringInstance())
                    {
                        sb.Append(@"""" + Operator.Wrap(param.ToString()) + @"""");
                    }
                    else if (param.IsPfaNumberValid())
                    {
                        sb.Append(param.ToString());
                    }
                }
            }
            else
            {
                // GlyphPositions enumerable exists in this case
                foreach (GlyphPosition glyphPosition in GlyphPositions)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    sb.Append(@"""" + Operator.Wrap(glyphPosition.Text) + @"""");
                    if (glyphPosition.HasPosition)
                    {
                        sb.Append(' ');
                        sb.Append(glyphPosition.Position);
                    }
                }
            }

            return String.Format("SetGlyphsPositionShowText[{0}]", sb.ToString());
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            // Only the public constructor can leave this null. Parsed instances always set it in
            // Init, even when there are no operands.
            if (_GlyphPositions == null)
            {
                return new ShowTextOperatorData();
            }

            // This rebuilds the raw operand list from GlyphPositions, so ToString on this instance
            // reflects these positions afterwards rather than the parsed operands.
            _GlyphsAndPositions = new List<PdfObject>();

            // Each glyph emits its string and then a number only when HasPosition is set, so
            // [("Ab", -120), ("c")] becomes "Ab" -120 "c". This is the reverse of the pairing done
            // in Init.
            foreach (var glyphPosition in _GlyphPositions)
            {
                var pfaString = new PdfTextString(OperandFormat, glyphPosition.Text);
                _GlyphsAndPositions.Add(pfaString);
                if (glyphPosition.HasPosition)
                {
                    var pfaPosition = new NumberObject(glyphPosition.Position);
                    _GlyphsAndPositions.Add(pfaPosition);
                }
            }

            IItemList paramsList = new OperandListBuilder(OperandFormat);
            paramsList.AddRange(_GlyphsAndPositions.ToArray());

            return new ShowTextOperatorData(paramsList);
        }
    }


    /// <summary>
    /// Set the specified <c>gray</c> level to be used for non-stroking color (fill) operations(g).
    /// </summary>
    public class SetGray : SetColorOperator
    {
        private double _GrayLevel;

        internal SetGray(int recordOrder, GrayOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Initializes a new instance of the SetGray class.
        /// </summary>
        /// <param name="gray">Double from 0 to 1.</param>
        public SetGray(double gray)
            : base(-1, null)
        {
            _GrayLevel = gray;
        }

        /// <summary>
        /// Returns <see cref="System.Drawing.Color"/> value supplied by {<see cref="Gray"/>}.
        /// </summary>
        /// <returns></returns>
        public override Color getColor()
        {
            double coef = 255;

            SetGray gray = this;
            // Gray is scaled to 0..255 and rounded with Math.Round's default to-even rule, so 0.5
            // gives 127.5 and then 128. Values outside 0..1 give a component outside 0..255, and
            // Color.FromArgb throws ArgumentException for that.
            int intValue = (int)Math.Round(coef * gray._GrayLevel);
            return Color.FromArgb(intValue, intValue, intValue);
        }

        /// <summary>
        /// Gets or sets the gray level.
        /// A number in the range 0.0 to 1.0, where 0.0 = black and 1.0 = white.
        /// </summary>
        public double Gray { get { return _GrayLevel; } set { _GrayLevel = value; } }


        /// <summary>
        /// Passes this operator object to a specified operator type selector.
        /// </summary>
        /// <param name="visitor">An <see cref="IOperatorSelector"/> reference.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns><c>string</c> that contains property names and values.</returns>
        public override string ToString()
        {
            // Parsed operators use the base representation. Only constructed ones use the form
            // below.
            if (RawOperator != null)
            {
                return base.ToString();
            }

            // The invariant culture keeps the decimal point fixed, so 0.5 prints as "0.5" under
            // any current culture.
            return String.Format(CultureInfo.InvariantCulture, "SetGray[{0}]", _GrayLevel);
        }

        private void Init(GrayOperatorData rawoperator)
        {
            // With no operand the gray level stays at 0, which is black.
            if (rawoperator.Params.Count > 0)
            {
                _GrayLevel = rawoperator.Params[0].PfaNumber().GetDouble();
            }
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new GrayOperatorData(_GrayLevel);
        }
    }

    /// <summary>
    /// Set the specified <c>gray</c> level to be used for stroking color operations(G).
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        private double _GrayLevel;
        internal SetGrayStroke(int recordOrder, GrayStrokeOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Initializes a new instance of the SetGrayStroke class.
        /// </summary>
        /// <param name="gray">Double value from 0 to 1.</param>
        public SetGrayStroke(double gray)
            : base(-1, null)
        {
            _GrayLevel = gray;
        }

        /// <summary>
        /// Returns <see cref="System.Drawing.Color"/> value supplied by {<see cref="Gray"/>}.
        /// </summary>
        /// <returns></returns>
        public override Color getColor()
        {
            double coef = 255;

            SetGrayStroke gray = this;
            // Gray is scaled to 0..255 and rounded to even, so 0.5 gives 128. A value outside 0..1
            // makes Color.FromArgb throw ArgumentException.
            int intValue = (int)Math.Round(coef * gray._GrayLevel);

            return Color.FromArgb(intValue, intValue, intValue);
        }


        /// <summary>
        /// Gets or sets the gray level.
        /// A number in the range 0.0 to 1.0, where 0.0 = black and 1.0 = white.
        /// </summary>
        public double Gray { get { return _GrayLevel; } set { _GrayLevel = value; } }

        /// <summary>
        /// Passes this operator object to a specified operator type selector.
        /// </summary>
        /// <param name="visitor">An <see cref="IOperatorSelector"/> reference.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns><c>string</c> that contains property names and values.</returns>
        public override string ToString()
        {
            if (RawOperator != null)
            {
                return base.ToString();
            }

            // The invariant culture keeps 0.5 printing as "0.5" whatever the current culture is.
            return String.Format(CultureInfo.InvariantCulture, "SetGrayStroke[{0}]", _GrayLevel);
        }

        private void Init(GrayStrokeOperatorData rawoperator)
        {
            // With no operand the stroke gray level stays at 0, which is black.
            if (rawoperator.Params.Count > 0)
            {
                _GrayLevel = rawoperator.Params[0].PfaNumber().GetDouble();
            }
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new GrayStrokeOperatorData(_GrayLevel);
        }
    }

    /// <summary>
    /// Set the horizontal scaling. 
    /// </summary>
    /// <remarks>
    /// The scaling factor specified then adjusts the horizontal scaling of 
    /// every <c>TextFiledShowOperator</c> instance by the specified scaling factor. 
    /// The default value for the scaling factor is 100, which means that no 
    /// additional scaling will be done on the text output.
    /// </remarks>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        private double _HorizontalScaling;

        internal SetHorizontalTextScaling(int recordOrder, HorizontalScalingOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Initializes a new instance of the SetHorizontalTextScalingOperator class.
        /// </summary>
        /// <param name="horizintalScaling">Double value from 0 to infinity.</param>
        public SetHorizontalTextScaling(double horizintalScaling)
            : base(-1, null)
        {
            _HorizontalScaling = horizintalScaling;
        }

        /// <summary>
        /// Semantics for this field stores the scaling factor to specify 
        /// how character output should be scaled (in percentages) in the horizontal direction. 
        /// The horizontal scaling factor is applied to the x-direction output by a series of characters. 
        /// The default for the scaling factor is 100, which means that there is no change 
        /// in the horizontal direction.
        /// </summary>
        public double HorizontalScaling { get { return _HorizontalScaling; } set { _HorizontalScaling = value; } }


        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void Init(HorizontalScalingOperatorData rawoperator)
        {
            HorizontalScaling = rawoperator.HorizontalTextScaling.GetDouble();
        }


        /// <summary>
        /// This writes the parsed scaling operand, so a later change to HorizontalScaling is not
        /// seen here. Nothing is appended when RawOperator is not a HorizontalScalingOperatorData.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            HorizontalScalingOperatorData rawoperator = RawOperator as HorizontalScalingOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.HorizontalTextScaling)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            // The factor is a percentage, so 100 leaves text as is and 50 draws it at half width.
            return new HorizontalScalingOperatorData(HorizontalScaling);
        }

    }

    /// <summary>
    /// Set the line cap style. The line cap style specifies the shape to be used 
    /// at the ends of open subpaths when they are stroked.
    /// </summary>
    public class SetLineCap : Operator
    {
        private LineCapCode _CapStyle;

        /// <summary>
        /// Initializes a new instance of the SetLineCapOperator class.
        /// </summary>
        /// <param name="cap">A corresponding <see cref="LineCap"/> enumeration value.</param>
        public SetLineCap(LineCap cap)
            : base(-1, null)
        {
            _CapStyle = FromLineCap(cap);
        }

        internal SetLineCap(int recordOrder, LineCapOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Gets or sets the line cap style.
        /// A corresponding <see cref="LineCap"/> enumeration value.
        /// </summary>
        public LineCap Cap { get { return GetLineCapStyle(_CapStyle); } set { this._CapStyle = FromLineCap(value); } }


        private LineCap GetLineCapStyle(LineCapCode capStyle)
        {
            switch (capStyle)
            {
                case LineCapCode.Round:
                    return LineCap.RoundCap;
                case LineCapCode.Butt:
                    return LineCap.ButtCap;
                case LineCapCode.Square:
                    return LineCap.SquareCap;
            }

            // Any code outside the three known styles reads as ButtCap.
            return LineCap.ButtCap;
        }

        internal static LineCapCode FromLineCap(LineCap cap)
        {
            switch (cap)
            {
                case LineCap.RoundCap:
                    return LineCapCode.Round;
                case LineCap.ButtCap:
                    return LineCapCode.Butt;
                case LineCap.SquareCap:
                    return LineCapCode.Square;
            }

            // Values outside the three known LineCap members are stored as Butt.
            return LineCapCode.Butt;
        }


        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new LineCapOperatorData(_CapStyle);
        }

        private void Init(LineCapOperatorData rawoperator)
        {
            // The integer is cast without a range check. An unknown code is kept as is and is
            // passed on by GetRenderOperator, while Cap reports ButtCap for it.
            _CapStyle = (LineCapCode)rawoperator.Style.GetInt();
        }

        /// <summary>
        /// This writes the parsed style operand, so changes to Cap appear only through
        /// GetRenderOperator.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            LineCapOperatorData rawoperator = RawOperator as LineCapOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.Style)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }
    }

    /// <summary>
    /// Set the line join style. The line join style specifies the shape to be used 
    /// at the corners of paths that are stroked. 
    /// </summary>
    public class SetLineJoin : Operator
    {
        private LineJoinCode _JoinStyle;

        /// <summary>
        /// Initializes a new instance of the SetLineJoinOperator class.
        /// </summary>
        /// <param name="join">A corresponding <see cref="LineJoin"/> enumeration value.</param>
        public SetLineJoin(LineJoin join)
            : base(-1, null)
        {
            _JoinStyle = GetJoin(join);
        }

        /// <summary>
        /// Gets or sets line join style.
        /// A corresponding <see cref="LineJoin"/> enumeration value.
        /// </summary>
        public LineJoin Join { get { return GetJoinStyle(_JoinStyle); } set { _JoinStyle = GetJoin(value); } }


        private LineJoin GetJoinStyle(LineJoinCode joinStyle)
        {
            switch (joinStyle)
            {
                case LineJoinCode.Bevel:
                    return LineJoin.BevelJoin;
                case LineJoinCode.Miter:
                    return LineJoin.MiterJoin;
                case LineJoinCode.Round:
                    return LineJoin.RoundJoin;
            }

            // Any code outside the three known styles reads as MiterJoin.
            return LineJoin.MiterJoin;
        }

        private LineJoinCode GetJoin(LineJoin join)
        {
            switch (join)
            {
                case LineJoin.BevelJoin:
                    return LineJoinCode.Bevel;
                case LineJoin.MiterJoin:
                    return LineJoinCode.Miter;
                case LineJoin.RoundJoin:
                    return LineJoinCode.Round;
            }

            // Values outside the three known LineJoin members are stored as Miter.
            return LineJoinCode.Miter;
        }

        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new LineJoinOperatorData(_JoinStyle);
        }

        /// <summary>
        /// This writes the parsed style operand, so changes to Join appear only through
        /// GetRenderOperator.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            LineJoinOperatorData rawoperator = RawOperator as LineJoinOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.Style)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }
    }

    /// <summary>
    /// Set the line width in user units.
    /// </summary>
    /// <remarks>
    /// The line width specifies the thickness of the line used to stroke a path.
    /// </remarks>
    public class SetLineWidth : Operator
    {
        /// <summary>
        /// The field starts at 1.0, and both constructors overwrite it.
        /// </summary>
        private double _lineWidth = 1.0;

        /// <summary>
        /// Initializes a new instance of the SetLineWidthOperator class.
        /// </summary>
        /// <param name="width">The line width value.
        /// May be from 0 to infinity.</param>
        public SetLineWidth(double width)
            : base(-1, null)
        {
            _lineWidth = width;
        }

        internal SetLineWidth(int recordOrder, LineWidthOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Gets line width value in user units.
        /// </summary>
        public double Width { get { return _lineWidth; } set { _lineWidth = value; } }


        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation of the current instance.
        /// </summary>
        /// <returns>A <c>string</c> that contains all the operator properties values.</returns>
        public override string ToString()
        {
            // This prints the width followed by the w keyword, in content-stream form rather than
            // the Name[...] form the other operators use.
            return Operator.FloatToStr(_lineWidth) + " w";
        }

        private void Init(LineWidthOperatorData rawoperator)
        {
            this._lineWidth = rawoperator.Width.GetDouble();
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new LineWidthOperatorData(_lineWidth);
        }

        /// <summary>
        /// This writes the parsed width, not the current Width, and appends nothing for an instance
        /// built with the public constructor.
        /// </summary>
        internal override void AppendTo(StringBuilder content)
        {
            LineWidthOperatorData rawoperator = RawOperator as LineWidthOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.Width)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }
    }

    /// <summary>
    /// Set the miter limit.
    /// </summary>
    /// <remarks>
    /// The miter limit is the maximum length of mitered line joins for stroked paths. 
    /// This parameter limits the length of “spikes” produced when line segments join at sharp angles.
    /// </remarks>
    public class SetMiterLimit : Operator
    {
        private double _MiterLimit;

        internal SetMiterLimit(int recordOrder, MiterLimitOperatorData rawoperator)
            : base(recordOrder, rawoperator)
        {
            Init(rawoperator);
        }

        /// <summary>
        /// Initializes a new instance of the SetMiterLimit class.
        /// </summary>
        /// <param name="miterLimit">Specifies the miter limit (≥1).</param>
        public SetMiterLimit(double miterLimit)
            : base(-1, null)
        {
            _MiterLimit = miterLimit;
        }

        /// <summary>
        /// Gets or sets miter limit ratio.
        /// </summary>
        public double MiterLimit { get { return _MiterLimit; } set { _MiterLimit = value; } }


        /// <summary>
        /// Passes this operator to a visitor.
        /// </summary>
        /// <param name="visitor"><see cref="OperatorSelector"/> instance that visits all operators.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void Init(MiterLimitOperatorData rawoperator)
        {
            // When the content gives no limit, MiterLimit stays at 0.
            if (rawoperator.Limit != null)
            {
                MiterLimit = rawoperator.Limit.GetDouble();
            }
        }

        internal override IDocumentNode5 GetRenderOperator()
        {
            return new MiterLimitOperatorData(MiterLimit);
        }

        internal override void AppendTo(StringBuilder content)
        {
            // This writes the parsed limit, not the current MiterLimit, and appends nothing for an
            // instance built with the public constructor.
            MiterLimitOperatorData rawoperator = RawOperator as MiterLimitOperatorData;
            if (rawoperator != null)
            {
                content.Append(string.Format(StringTable.GetString(-567087234), Operator.GetValue((PdfObject)rawoperator.Limit)));
                content.Append(rawoperator.GetOperatorKeyword());
            }
        }
    }
}
