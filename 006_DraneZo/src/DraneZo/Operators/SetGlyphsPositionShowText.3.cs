using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Show text with individual glyph positioning.
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Raw array elements (text and numbers) in order; filled by Init or rebuilt by
        /// ToInstruction, and null before either runs, which selects the ToString branch.
        /// </summary>
        internal List<IDomNode> operands = null!;

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal SetGlyphsPositionShowText(int anIndex, ShowTextArrayOperand op):
            base(anIndex, op)
        {
            Init(op);
        }


        /// <summary>
        /// Show text with custom glyph positioning.
        /// </summary>
        /// <param name="glyphPositions">Array of pairs of doubles. Each pair represents x and y deltas in text space, initial values are zeros.</param>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions):
            base(-1, null)
        {
            // Kept as the given enumerable and enumerated again by each ToString and ToInstruction
            // call.
            this.glyphPositions = glyphPositions;
        }

        private IEnumerable<GlyphPosition> glyphPositions;

        /// <summary>
        /// Returns array of pairs of doubles that represent deltas of the position of each glyph relative to text space.
        /// </summary>
        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get { return glyphPositions; }
        }

        private string text = null!;

        /// <summary>
        /// Returns a string represantation of the text!
        /// </summary>
        public override string Text
        {
            get { return text; }
        }


        /// <summary>
        /// Accept visitor only implements IOperatorSelector
        /// </summary>
        /// <param name="visitor">IOperatorSelector implementing visitor</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            StringBuilder operands = new StringBuilder();

            // Operands for which IsReadOnly holds are written as escaped parenthesised text, those
            // for which IsNamespace holds as plain text; any other operand is dropped.
            if (this.operands != null)
            {
                foreach (IDomNode operand in this.operands)
                {
                    if (operands.Length > 0)
                        operands.Append(' ');
                    if (operand.IsReadOnly())
                    {
                        operands.Append("(" + Operator.operatorEscape(operand.ToString()) + ")");
                    }
                    else if (operand.IsNamespace())
                    {
                        operands.Append(operand.ToString());
                    }
                }
            }
            else
            {
                // Without operands every glyph position writes its text, followed by its position
                // only when modified, as ToInstruction does.
                foreach (GlyphPosition glyphPosition in this.GlyphPositions)
                {
                    if (operands.Length > 0)
                        operands.Append(' ');
                    operands.Append("(" + Operator.operatorEscape(glyphPosition.Text) + ")");
                    if (glyphPosition.isModified())
                    {
                        operands.Append(' ');
                        operands.Append(glyphPosition.Position.ToString());
                    }
                }
            }

            return String.Format("[{0}] TJ", operands.ToString());
        }

        internal override IChannel ToInstruction()
        {
            // With no positions the result is an empty array operand.
            if (glyphPositions == null)
            {
                return new ShowTextArrayOperand();
            }

            // Rebuilt here so that ToString afterwards renders the same elements as the returned
            // operand.
            operands = new List<IDomNode>();
            foreach (GlyphPosition glyphPosition in glyphPositions)
            {
                ITextSpan textConvert = new StringObject(GetContext(), glyphPosition.Text);
                operands.Add((IDomNode)textConvert);
                // An unmodified position emits only its text, so two consecutive strings can
                // appear with no number between them.
                if (!glyphPosition.isModified())
                    continue;

                NumberObject positionConvert = new NumberObject(glyphPosition.Position);
                operands.Add((IDomNode)positionConvert);
            }

            PdfArray args = new PdfArray(GetContext());
            ((IDomList)args).AddRange(operands.ToArray());

            return new ShowTextArrayOperand((IDomList)args);
        }

        private void Init(ShowTextArrayOperand op)
        {
            operands = new List<IDomNode>();

            string unicodeText;
            List<GlyphPosition> parsedGlyphPositions = new List<GlyphPosition>();
            // Assigned before parsing so GlyphPositions is an empty list, never null, after Init.
            this.glyphPositions = parsedGlyphPositions;

            if (op.GetArguments() != null)
            {
                var args = op.GetArguments();
                if (args != null)
                {
                    unicodeText = null!;
                    double position = 0;
                    // Text taken from an element waits in unicodeText until an element with a Next
                    // value arrives and becomes its position; a second text before that adds the
                    // first without a position.
                    foreach (IDomNode arg in args)
                    {
                        operands.Add(arg);
                        if (arg.Children() != null)
                        {
                            if (unicodeText != null)
                            {
                                parsedGlyphPositions.Add(new GlyphPosition(unicodeText));
                            }
                            unicodeText = arg.Children().GetString();
                        }
                        if (arg.Next() != null)
                        {
                            position = arg.Next().ToDouble();
                            if (unicodeText != null)
                            {
                                parsedGlyphPositions.Add(new GlyphPosition(unicodeText, position));
                                unicodeText = null!;
                            }
                        }
                    }
                    // Text not followed by any Next value still becomes a glyph position, without
                    // a position value.
                    if (unicodeText != null)
                    {
                        // String, which was unsaved into parsedGlyphPositions
                        parsedGlyphPositions.Add(new GlyphPosition(unicodeText));
                    }
                }
                else
                {
                    throw new ArgumentException("Operator didn't contain arguments.");
                }
            }

            // Represent the text of glyphs as .NET string
            StringBuilder builder = new StringBuilder();
            // Text joins only the IsReadOnly operands; numeric adjustments add no spacing to it.
            foreach (var operand in operands)
            {
                if (operand.IsReadOnly())
                {
                    builder.Append(operand.Children().ToString());
                }
            }
            this.text = builder.ToString();
        }
        /// <summary>
        /// Writes the owner's parsed arguments, not GlyphPositions, so positions given to the
        /// public constructor are not written here.
        /// </summary>
        internal override void AppendTo(StringBuilder operatorBuilder)
        {
            ShowTextArrayOperand page = GetOwner() as ShowTextArrayOperand;

            if (page != null)
            {
                operatorBuilder.Append(string.Format("{0} ", Operator.ToString(page.GetArguments())));

                operatorBuilder.Append(page.GetTitle());
            }
        }
    }
}
