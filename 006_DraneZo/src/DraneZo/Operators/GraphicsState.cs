using DraneZo.Operators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// The d operator.
    /// </summary>
    public class SetDash : Operator
    {
        private int phase;

        /// <summary>
        /// Starts empty rather than null so ToString and ToOperator work when no array operand was
        /// parsed.
        /// </summary>
        private int[] pattern = new int[0];

        internal SetDash(int CommandPos, DashOperator op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetDash class.
        /// </summary>
        /// <param name="pattern">The pattern.</param>
        /// <param name="phase">The phase.</param>
        public SetDash(int[] pattern, int phase) : base(-1, null)
        {
            this.pattern = pattern;
            this.phase = phase;
        }

        /// <summary>
        /// Gets or sets the pattern.
        /// </summary>
        /// <value>The pattern.</value>
        public int[] Pattern
        {
            get => pattern;
            set => pattern = value;
        }

        /// <summary>
        /// Gets or sets the phase.
        /// </summary>
        /// <value>The phase.</value>
        public int Phase
        {
            get => phase;
            set => phase = value;
        }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns string, describing the operator.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var v in pattern)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }

                sb.Append(v);
            }

            // Example: pattern {3, 2} with phase 1 prints "[ 3 2 ] 1 d". An empty pattern prints
            // "[  ] 0 d".
            return string.Format("[ {0} ] {1} d", sb.ToString(), phase);
        }

        private void ParseOperands(DashOperator op)
        {
            // Both operands are optional. Without them the pattern stays empty and the phase stays
            // 0.
            if (op.GetOperands().Count > 0)
            {
                var arr = op.GetOperands()[0] as PdfArray;
                pattern = new int[arr.Count()];
                for (var i = 0; i < arr.Count(); i++)
                {
                    // Dash lengths are stored as int, so the public Pattern holds whole numbers
                    // only.
                    pattern[i] = (arr[i] as PdfNumber).AsInt();
                }
            }

            if (op.GetOperands().Count > 1)
            {
                var phase = op.GetOperands()[1] as PdfNumber;
                this.phase = phase.AsInt();
            }
        }



        /// <summary>
        /// Prints the operands held by the content element, not the Pattern and Phase fields. If
        /// the element is not a DashOperator, nothing is appended.
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as DashOperator;
            if (parametedOp != null)
            {
                foreach (var v in parametedOp.GetOperands())
                    sb.Append(string.Format("{0} ", FormatOperand(v)));
                sb.Append(parametedOp.GetOperatorName());//"d"
            }
        }

        internal override ContentElement ToOperator()
        {
            double[] dashArray;
            // A null and an empty pattern both become an empty dash array, which in PDF means a
            // solid line.
            if (Pattern != null && Pattern.Length > 0)
            {
                dashArray = new double[Pattern.Length];
                for (int i = 0; i < Pattern.Length; i++)
                {
                    dashArray[i] = Pattern[i];
                }
            }
            else
            {
                dashArray = new double[0];
            }
            // Built from the current fields, so changes made through Pattern and Phase take effect
            // here even though AppendTo does not show them.
            return new DashOperator(dashArray, phase, GetOwner());
        }
    }

    /// <summary>
    /// The i operator.
    /// </summary>
    public class SetFlat : Operator
    {
        private double flatness;

        /// <summary>
        /// Initializes a new instance of the SetFlat class.
        /// </summary>
        /// <param name="flatness">The flatness.</param>
        public SetFlat(double flatness) : base(-1, null)
        {
            this.flatness = flatness;
        }

        internal SetFlat(int CommandPos, PdfReal op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Gets or sets the flatness.
        /// </summary>
        /// <value>The flatness.</value>
        public double Flatness
        {
            get => flatness;
            set => flatness = value;
        }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void ParseOperands(PdfReal op)
        {
            flatness = op.GetFlatness().AsDouble();
        }

        internal override ContentElement ToOperator()
        {
            // Built from the field, so a value set through Flatness is used. AppendTo still prints
            // the parsed element's operand.
            return new PdfReal(flatness);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as PdfReal;
            if (parametedOp != null)
            {
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetFlatness())));
                sb.Append(parametedOp.GetOperatorName());//"i"
            }
        }
    }

    /// <summary>
    /// The TJ operator.
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        internal List<PdfObject> operands;

        private string _text;

        private IEnumerable<GlyphPosition> _glyphPositions;

        internal SetGlyphsPositionShowText(int CommandPos, TextArrayOperator op) : base(CommandPos, (ContentElement)op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetGlyphsPositionShowText class.
        /// </summary>
        /// <param name="glyphPositions">The glyph positions.</param>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions) : base(-1, (ContentElement)null)
        {
            _glyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets the glyph positions.
        /// </summary>
        /// <value>The glyph positions.</value>
        public IEnumerable<GlyphPosition> GlyphPositions => _glyphPositions;

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public override string Text
        {
            get => _text;
        }
        

        internal override ContentElement ToOperator()
        {
            // With no glyph positions this returns an empty TJ operator and leaves operands as it
            // was.
            if (_glyphPositions == null)
                return new TextArrayOperator();

            // The operands list is rebuilt on every call, so after ToOperator, ToString prints the
            // rebuilt list rather than the GlyphPositions fallback.
            operands = new List<PdfObject>();
            
            foreach (var pos in _glyphPositions)
            {
                StringOperand operand = new PdfString(GetOwner(), pos.Text);
                operands.Add((PdfObject)operand);
                // A position number is written only right after its own string. For example,
                // ("AB", -120) and ("C") with no position produce the array (AB) -120 (C).
                if (pos.HasPosition())
                {
                    PdfNumber gPosition = new PdfInteger(pos.Position);
                    operands.Add((PdfObject)gPosition);
                }
            }

            var arrayObject = new PdfArrayImpl(GetOwner());
            ((PdfArray)arrayObject).AddRange(operands.ToArray());
            return new TextArrayOperator((PdfArray)arrayObject);
        }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns string, describing the operator.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Parsed or rebuilt operands take priority. Operands that are neither read-only
            // strings nor numbers are left out of the printed array.
            if (operands != null)
            {
                foreach (var op in this.operands)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    if (op.IsReadOnly())
                    {
                        sb.Append('<' + ToHexString(op.ToString()) + '>');
                    }
                    else if (op.IsNumber())
                    {
                        sb.Append(op.ToString());
                    }
                }
            }
            else
            {
                // Fallback for instances built from glyph positions that have not been converted
                // yet. Each entry prints as hex text followed by its Position when it has one.
                foreach (var glyphPos in GlyphPositions)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }

                    sb.Append('<' + ToHexString(glyphPos.Text) + '>');
                    if (glyphPos.HasPosition())
                    {
                        sb.Append(' ');
                        sb.Append(glyphPos.Position);
                    }
                }
            }

            return string.Format("[{0}] TJ", sb.ToString());
        }

        /// <summary>
        /// Pairs each string operand with the first number that follows it. A number with no
        /// pending string adds no glyph position, and a string followed by another string or by
        /// the end gets a position-less GlyphPosition.
        /// </summary>
        private void ParseOperands(TextArrayOperator op)
        {
            operands = new List<PdfObject>();
            var glyphPositions = new List<GlyphPosition>();
            // The list is published before it is filled and is then filled in place, so
            // GlyphPositions is never null after parsing, even when the array is null.
            _glyphPositions = glyphPositions;

            var arr = op.GetOperands();
            if (arr != null)
            {
                string s = null;
                double d = 0;

                for (var i = 0; i < arr.Count(); i++)
                {
                    var operand = arr[i];
                    operands.Add(operand);
                    if (operand.GetStyleSheet2() != null)
                    {
                        if (s != null)
                        {
                            glyphPositions.Add(new GlyphPosition(s));
                        }
                        s = operand.GetStyleSheet2().GetSource();
                    }
                    if (operand.AsNumber() != null)
                    {
                        d = operand.AsNumber().AsDouble();
                        if (s != null)
                        {
                            glyphPositions.Add(new GlyphPosition(s, d));
                            s = null;
                        }
                    }
                }

                if (s != null)
                {
                    glyphPositions.Add(new GlyphPosition(s));
                }
            }

            {
                // Text joins only the operands for which IsReadOnly is true (the ones ToString
                // prints in hex) and skips numbers, so [(He) -50 (llo)] yields "Hello" with no gap
                // for the adjustment. Text is only filled here; the public constructor leaves it
                // null.
                var text = new StringBuilder();
                foreach (var operand in operands)
                {
                    if (operand.IsReadOnly())
                    {
                        text.Append(operand.GetStyleSheet2().ToString());
                    }
                }

                _text = text.ToString();
            }
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as TextArrayOperator;
            if (parametedOp != null)
            {
                // Prints the parsed array as a single operand, not the rebuilt operands list.
                sb.Append(string.Format("{0} ", FormatOperand(parametedOp.GetOperands())));
                sb.Append(parametedOp.GetOperatorName());//"TJ"
            }
        }
    }

    /// <summary>
    /// The g operator.
    /// </summary>
    public class SetGray : SetColorOperator
    {
        private double gray;

        internal SetGray(int CommandPos, GrayColor op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetGray class.
        /// </summary>
        /// <param name="gray">The gray.</param>
        public SetGray(double gray) : base(-1, null)
        {
            this.gray = gray;
        }        

        /// <summary>
        /// Maps gray from 0 to 1 onto 0 to 255. Math.Round rounds half to even, so 0.5 gives 127.5,
        /// which becomes 128. A gray outside 0 to 1 gives a component outside 0 to 255, and
        /// Color.FromArgb then throws ArgumentException.
        /// </summary>
        public override System.Drawing.Color getColor()
        {
            double r = 255;
            int p = (int)Math.Round(r * this.gray);
            System.Drawing.Color res = System.Drawing.Color.FromArgb(p, p, p);
            return res;
        }

        /// <summary>
        /// Gets or sets the gray.
        /// </summary>
        /// <value>The gray.</value>
        public double Gray { get => gray; set => gray = value; }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns string, describing the operator.
        /// </summary>
        public override string ToString()
        {
            // Parsed instances keep the base formatting. Built ones use the invariant culture so
            // the decimal separator is always '.', e.g. 0.5 prints "0.5 g" under any current
            // culture.
            if (GetContentElement() != null)
            {
                return base.ToString();
            }

            return string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0} g", this.gray);
        }

        private void ParseOperands(GrayColor op)
        {
            // With no operand, gray keeps its default of 0.
            if (op.GetOperands().Count > 0)
            {
                gray = op.GetOperands()[0].AsNumber().AsDouble();
            }
        }

        internal override ContentElement ToOperator()
        {
            return new GrayColor(gray);
        }
    }

    /// <summary>
    /// The G operator.
    /// </summary>
    public class SetGrayStroke : SetColorOperator
    {
        private double gray;

        internal SetGrayStroke(int CommandPos, GrayStrokeColor op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetGrayStroke class.
        /// </summary>
        /// <param name="gray">The gray.</param>
        public SetGrayStroke(double gray) : base(-1, null)
        {
            this.gray = gray;
        }        

        /// <summary>
        /// Same mapping as SetGray: 0.25 × 255 = 63.75, which rounds to 64, giving Color (64, 64,
        /// 64).
        /// </summary>
        public override System.Drawing.Color getColor()
        {
            double r = 255;
            int p = (int)Math.Round(r * this.gray);
            System.Drawing.Color res = System.Drawing.Color.FromArgb(p, p, p);
            return res;
        }

        /// <summary>
        /// Gets or sets the gray.
        /// </summary>
        /// <value>The gray.</value>
        public double Gray { get => gray; set => gray = value; }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns string, describing the operator.
        /// </summary>
        public override string ToString()
        {
            // Same rule as SetGray: invariant culture keeps '.' as the decimal separator for built
            // instances.
            if (GetContentElement() != null)
            {
                return base.ToString();
            }

            return string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, "{0} G", this.gray);
        }

        private void ParseOperands(GrayStrokeColor op)
        {
            if (op.GetOperands().Count > 0)
            {
                gray = op.GetOperands()[0].AsNumber().AsDouble();
            }
        }

        internal override ContentElement ToOperator()
        {
            return new GrayStrokeColor(gray);
        }
    }

    /// <summary>
    /// The Tz operator.
    /// </summary>
    public class SetHorizontalTextScaling : TextStateOperator
    {
        private double horizontalScaling;

        internal SetHorizontalTextScaling(int CommandPos, TextHorizontalScaling op) : base(CommandPos, (ContentElement)op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetHorizontalTextScaling class.
        /// </summary>
        /// <param name="horizintalScaling">The horizintal scaling.</param>
        public SetHorizontalTextScaling(double horizintalScaling) : base(-1, (ContentElement)null)
        {
            this.horizontalScaling = horizintalScaling;
        }

        /// <summary>
        /// Gets or sets the horizontal scaling.
        /// </summary>
        /// <value>The horizontal scaling.</value>
        public double HorizontalScaling { get => horizontalScaling; set => horizontalScaling = value; }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void ParseOperands(TextHorizontalScaling op)
        {
            // Assigned through the property. ToOperator reads the same property, so later changes
            // to HorizontalScaling are carried into the rebuilt operator.
            HorizontalScaling = op.GetScaling().AsDouble();
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as TextHorizontalScaling;
            if (parametedOp != null)
            {
                // Prints the scaling operand of the parsed element followed by the operator name.
                // If the element is not a TextHorizontalScaling, nothing is appended.
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetScaling())));
                sb.Append(parametedOp.GetOperatorName());//"Tz"
            }
        }

        internal override ContentElement ToOperator()
        {
            return new TextHorizontalScaling(HorizontalScaling);
        }
    }

    /// <summary>
    /// The J operator.
    /// </summary>
    public class SetLineCap : Operator
    {
        private LineCapStyle cap;

        /// <summary>
        /// Initializes a new instance of the SetLineCap class.
        /// </summary>
        /// <param name="cap">The cap.</param>
        public SetLineCap(LineCap cap) : base(-1, null)
        {
            this.cap = ToCapStyle(cap);
        }       

        /// <summary>
        /// Gets or sets the cap.
        /// </summary>
        /// <value>The cap.</value>
        public LineCap Cap
        {
            // Cap is stored as LineCapStyle and exposed as System.Drawing LineCap. Any LineCap
            // other than RoundCap or SquareCap (Flat, Triangle, the anchor caps) is stored as
            // Butt, so setting Flat reads back as ButtCap.
            get => convert(cap);
            set => cap = ToCapStyle(value);
        }

        private LineCap convert(LineCapStyle value)
        {
            switch (value)
            {
                case LineCapStyle.Round:
                    return LineCap.RoundCap;
                case LineCapStyle.Square:
                    return LineCap.SquareCap;
                default:
                    return LineCap.ButtCap;
            }
        }

        internal static LineCapStyle ToCapStyle(LineCap value)
        {
            switch (value)
            {
                case LineCap.RoundCap:
                    return LineCapStyle.Round;
                case LineCap.SquareCap:
                    return LineCapStyle.Square;
                default:
                    return LineCapStyle.Butt;
            }
        }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override ContentElement ToOperator()
        {
            return new LineCapOperator(cap);
        }

        internal SetLineCap(int CommandPos, LineCapOperator op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        private void ParseOperands(LineCapOperator op)
        {
            // The integer from the content is cast to LineCapStyle without a range check. Cap
            // reports any value other than Round or Square as ButtCap.
            cap = (LineCapStyle)op.GetLineCap().AsInt();
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as LineCapOperator;
            if (parametedOp != null)
            {
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetLineCap())));
                sb.Append(parametedOp.GetOperatorName());//"J"
            }
        }
    }

    /// <summary>
    /// The j operator.
    /// </summary>
    public class SetLineJoin : Operator
    {
        /// <summary>
        /// Only the public constructor is shown setting this field. Until then it holds
        /// default(LineJoinStyle).
        /// </summary>
        private LineJoinStyle join;

        /// <summary>
        /// Initializes a new instance of the SetLineJoin class.
        /// </summary>
        /// <param name="join">The join.</param>
        public SetLineJoin(LineJoin join) : base(-1, null)
        {
            this.join = convert(join);
        }

        /// <summary>
        /// Gets or sets the join.
        /// </summary>
        /// <value>The join.</value>
        public LineJoin Join
        {
            // Like Cap, any LineJoin other than BevelJoin or RoundJoin, including MiterClipped, is
            // stored as Miter.
            get => convert(join);
            set => join = convert(value);
        }

        private LineJoin convert(LineJoinStyle value)
        {
            switch (value)
            {
                case LineJoinStyle.Bevel:
                    return LineJoin.BevelJoin;
                case LineJoinStyle.Round:
                    return LineJoin.RoundJoin;
                default:
                    return LineJoin.MiterJoin;
            }
        }

        private LineJoinStyle convert(LineJoin value)
        {
            switch (value)
            {
                case LineJoin.BevelJoin:
                    return LineJoinStyle.Bevel;
                case LineJoin.RoundJoin:
                    return LineJoinStyle.Round;
                case LineJoin.MiterJoin:
                default:
                    return LineJoinStyle.Miter;
            }
        }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        internal override ContentElement ToOperator()
        {
            return new LineJoinOperator(join);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as LineJoinOperator;
            if (parametedOp != null)
            {
                // Prints the parsed join operand. A join set through Join reaches the content only
                // through ToOperator.
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetLineJoin())));
                sb.Append(parametedOp.GetOperatorName());//"j"
            }
        }
    }    

    /// <summary>
    /// The w operator.
    /// </summary>
    public class SetLineWidth : Operator
    {
        /// <summary>
        /// Starts at 1, the default PDF line width, in case a value is never assigned.
        /// </summary>
        private double width = 1F;

        internal SetLineWidth(int CommandPos, LineWidthOperator op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetLineWidth class.
        /// </summary>
        /// <param name="width">The width.</param>
        public SetLineWidth(double width) : base(-1, null)
        {
            this.width = width;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public double Width { get => width; set => width = value; }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns string, describing the operator.
        /// </summary>
        public override string ToString()
        {
            // Reads the field, so it reflects Width changes, unlike AppendTo, which prints the
            // parsed element.
            return FloatToStr(width) + " w";
        }

        private void ParseOperands(LineWidthOperator op)
        {
            width = op.GetWidth().AsDouble();
        }

        internal override ContentElement ToOperator()
        {
            return new LineWidthOperator(width);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as LineWidthOperator;
            if (parametedOp != null)
            {
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetWidth())));
                sb.Append(parametedOp.GetOperatorName());//"w"
            }
        }
    }

    /// <summary>
    /// The M operator.
    /// </summary>
    public class SetMiterLimit : Operator
    {
        private double miterLimit;

        internal SetMiterLimit(int CommandPos, MiterLimitOperator op) : base(CommandPos, op)
        {
            ParseOperands(op);
        }

        /// <summary>
        /// Initializes a new instance of the SetMiterLimit class.
        /// </summary>
        /// <param name="miterLimit">The miter limit.</param>
        public SetMiterLimit(double miterLimit) : base(-1, null)
        {
            this.miterLimit = miterLimit;
        }

        /// <summary>
        /// Gets or sets the miter limit.
        /// </summary>
        /// <value>The miter limit.</value>
        public double MiterLimit { get => miterLimit; set => miterLimit = value; }

        /// <summary>
        /// When overridden in a derived class, this method implements selector method handling
        /// for the operator.
        /// </summary>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        private void ParseOperands(MiterLimitOperator op)
        {
            // A missing limit leaves MiterLimit at its default of 0 instead of failing.
            if (op.GetMiterLimit() != null)
            {
                MiterLimit = op.GetMiterLimit().AsDouble();
            }
        }

        internal override ContentElement ToOperator()
        {
            return new MiterLimitOperator(MiterLimit);
        }

        internal override void AppendTo(StringBuilder sb)
        {
            var parametedOp = GetContentElement() as MiterLimitOperator;
            if (parametedOp != null)
            {
                sb.Append(string.Format("{0} ", FormatOperand((PdfObject)parametedOp.GetMiterLimit())));
                sb.Append(parametedOp.GetOperatorName());//"M"
            }
        }
    }
}
