using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Defines the actual (absolute)position for each glyph. The character following this position MUST be selected format and size
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Raw array items, either parsed or rebuilt by ToOperand. When set, ToString prints these
        /// instead of GlyphPositions.
        /// </summary>
        internal List<IPdfObject> glyphs;
        private string _text;
        private IEnumerable<GlyphPosition> _glyphPositions;
        
        internal SetGlyphsPositionShowText(int index, TextArrayOperand arrays)
            : base(index, (IContentParser)arrays)
        {
            HandleShowTextPositioning(arrays);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGlyphsPositionShowText"/> class
        /// </summary>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions)
            : base(-1, (IContentParser)null)
        {
            // Only parsing sets the text, so Text stays null for an operator built this way.
            _glyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets GlyphPositions, which are applied to each glyph.
        /// </summary>
        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get { return _glyphPositions; }
        }

        /// <summary>
        /// <see cref="Operator.Text"/> property.
        /// </summary>
        public override string Text
        {
            get { return _text; }
        }

        /// <summary>
        /// Visitor acceptor
        /// </summary>
        /// <param name="visitor"><see cref="IOperatorSelector"/> visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Items are written as held: literals in parentheses and numbers as they are. Items of
            // any other kind are left out.
            if (glyphs != null)
            {
                foreach (IPdfObject arr in glyphs)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');

                    if (arr.IsLiteral())
                        sb.Append("(" + LiteralToString(arr.ToString()) + ")");
                    else if (arr.IsNumber())
                        sb.Append(arr.ToString());
                }
            }
            else
            {
                // Used only when no raw items exist. Every glyph is written as a literal followed
                // by its Position when it has one.
                foreach (GlyphPosition glyph in GlyphPositions)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');

                    sb.Append("(" + LiteralToString(glyph.Text) + ")");
                    if (glyph.HasPosition())
                    {
                        sb.Append(' ');
                        sb.Append(glyph.Position);
                    }
                }
            }

            return string.Format("[{0}] TJ", sb.ToString());
        }

        internal override IContentParser ToOperand()
        {
            // With no positions, an empty array operand is returned and glyphs is left unchanged.
            if (_glyphPositions == null)
                return new TextArrayOperand();

            // Replaces glyphs, so a later ToString prints this rebuilt array.
            glyphs = new List<IPdfObject>();
            foreach (GlyphPosition glyph in _glyphPositions)
            {
                ITextNode literal = new PdfString(GetRemainArguments(), glyph.Text);

                glyphs.Add((IPdfObject)literal);

                // A number follows a string only when the glyph has a position. Otherwise the next
                // string follows directly.
                if (glyph.HasPosition())
                {
                    INumericValue2 intNumber = new NumberObject(glyph.Position);
                    glyphs.Add((IPdfObject)intNumber);
                }
            }

            ArrayOperand opers = new OperandArray(GetRemainArguments());
            opers.AddRange(glyphs.ToArray());
            return new TextArrayOperand(opers);
        }

        private void HandleShowTextPositioning(TextArrayOperand arrays)
        {
            glyphs = new List<IPdfObject>();
            List<GlyphPosition> positions = new List<GlyphPosition>();
            // GlyphPositions refers to this same list, so it fills as the array is read.
            _glyphPositions = positions;

            if (arrays.GetOperand() != null)
            {
                ArrayOperand list = arrays.GetOperand();

                if (list != null)
                {
                    // Pairing rule: a string waits in str until a number arrives, and the pair
                    // becomes one position. A number with no waiting string is kept in glyphs but
                    // not in positions. A second string before any number adds the first without an
                    // offset. For example, [(A) -50 (B) (C) 20] gives (A,-50), (B) and (C,20).
                    string str = null;
                    double val = 0;
                    foreach (IPdfObject obj in list)
                    {
                        glyphs.Add(obj);
                        if (obj.GetArray() != null)
                        {
                            if (str != null)
                                positions.Add(new GlyphPosition(str));
                            str = obj.GetArray().GetString();
                        }
                        if (obj.GetNumber() != null)
                        {
                            val = obj.GetNumber().GetDoubleValue();
                            if (str != null)
                            {
                                positions.Add(new GlyphPosition(str, val));
                                str = null;
                            }
                        }
                    }
                    // A trailing string with no number after it becomes a position without an
                    // offset.
                    if (str != null)
                        positions.Add(new GlyphPosition(str));
                }
                else
                    throw new ArgumentException("PDF format error. TJ operator w/o array");
            }

            // Text joins only the literal items, so numeric offsets never contribute to it.
            StringBuilder sb = new StringBuilder();
            foreach (IPdfObject obj in glyphs)
            {
                if (obj.IsLiteral())
                    sb.Append(obj.GetArray().ToString());
            }
            _text = sb.ToString();
        }

        /// <summary>
        /// Writes the held array operand and the operator name. If there is none, nothing is
        /// appended.
        /// </summary>
        internal override void AppendTo(StringBuilder sb)
        {
            TextArrayOperand obj = GetOperands() as TextArrayOperand;

            if (obj != null)
            {
                sb.Append(string.Format("{0} ", Operator.WriteOperand(obj.GetOperand())));

                sb.Append(obj.GetOperatorName());
            }
        }
    }
}
