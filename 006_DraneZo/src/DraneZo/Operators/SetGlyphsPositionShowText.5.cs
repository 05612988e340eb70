using System.Text;
using System.Collections.Generic;
using System.Linq;

using DraneZo.Text;

namespace DraneZo.Operators
{
    /// <summary>
    /// Set gylph width.
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Operands of the command.
        /// </summary>
        internal List<IDictionaryItem> glyphs;

        /// <summary>
        /// Shown text.
        /// </summary>
        private string text;

        /// <summary>
        /// Glyphs and positions.
        /// </summary>
        private IEnumerable<GlyphPosition> glyphPositions;

        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="index">Operator index.</param>
        /// <param name="atom">Text array operand.</param>
        internal SetGlyphsPositionShowText(int index, TextArrayOperand atom)
            : base(index, (IOperatorSource)atom)
        {
            // Parses the text array into glyph positions and also fills Text; an operator built
            // from positions instead leaves Text null.
            Initialize(atom);
        }
        
        /// <summary>
        /// Initializes a new instance of the SetGlyphsPositionShowText class.
        /// </summary>
        /// <param name="glyphPositions">Glyphs and positions.</param>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions)
            : base(-1, (IOperatorSource)null)
        {
            this.glyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets glyphs and positions.
        /// </summary>
        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get { return glyphPositions; }
        }
        
        /// <summary>
        /// Gets Text.
        /// </summary>
        public override string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Call visitor’s appropriate visit method.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Get operator string.
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Glyphs is set for a parsed operator or after ToOperation; otherwise the positions
            // are formatted, each string followed by its position.
            if (glyphs != null)
            {
                foreach (var o in glyphs)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }

                    if (o.IsString())
                    {
                        sb.Append("(" + SimpleStringFilter(o.ToString()) + ")");
                    }
                    else if (o.IsNumber())
                    {
                        sb.Append(o.ToString());
                    }
                }
            }
            else
            {
                foreach (GlyphPosition gp in GlyphPositions)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }

                    sb.Append("(" + SimpleStringFilter(gp.Text) + ")");
                    if (gp.HasPosition())
                    {
                        sb.Append(' ');
                        sb.Append(gp.Position);
                    }
                }
            }

            return $"[{sb}] TJ";
        }


        /// <summary>
        /// Convert current operator to another, prepared for packaging.
        /// </summary>
        /// <returns>New operand.</returns>
        internal override IOperatorSource ToOperation()
        {
            // With no positions an empty text array is returned, and glyphs is left as it was.
            if(glyphPositions == null)
            {
                return new TextArrayOperand();
            }

            // Glyphs is rebuilt here, so later ToString output follows the positions. A number
            // follows a string only when it has a position: ("A", -120) and ("B") give [(A) -120
            // (B)].
            glyphs = new List<IDictionaryItem>();
            foreach (var op in glyphPositions)
            {
                TextStringOperand pdfString = new TextStringOperand(GetDocument(), op.Text);
                glyphs.Add(pdfString);                

                if (op.HasPosition())
                {
                    PdfNumber pdfNumber = new PdfNumber(op.Position);
                    glyphs.Add(pdfNumber);
                }
            }

            IBatchCollection array = new ArrayOperandBuilder(GetDocument());
            array.AddRange(glyphs.ToArray());
            return new TextArrayOperand(array);
        }
        
        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="atom">Text array operand.</param>
        private void Initialize(TextArrayOperand atom)
        {
            glyphs = new List<IDictionaryItem>();
            List<GlyphPosition> res = new List<GlyphPosition>();
            this.glyphPositions = res;

            if (atom.GetArray() != null)
            {
                IBatchCollection array = atom.GetArray();
                if (array != null)
                {
                    string glyphString = null;
                    double position = 0;
                    
                    // Every item goes to glyphs as read. A string waits for the next number to
                    // form a pair; a second string before any number adds the first without a
                    // position, and a number with no waiting string only updates position. For
                    // example [(A) -50 (B) (C) 20 (D)] gives (A, -50), (B), (C, 20) and (D).
                    foreach (IDictionaryItem a in array)
                    {
                        glyphs.Add(a);                        
                        if (a.ToText() != null)
                        {
                            if (glyphString != null)
                            {
                                res.Add(new GlyphPosition(glyphString));
                            }
                            glyphString = a.ToText().GetDecodedString();
                        }
                        if (a.ToNumber() != null)
                        {
                            position = a.ToNumber().AsDouble();
                            if(glyphString != null)
                            {
                                res.Add(new GlyphPosition(glyphString, position));
                                glyphString = null;
                            }
                            
                        }

                    }

                    // A string left at the end is added with no position.
                    if(glyphString != null)
                    {
                        res.Add(new GlyphPosition(glyphString));
                    }

                }
                else
                {
                    throw new System.ArgumentException("Incorrect type of argument");
                }
            }

            {
                StringBuilder textSink = new StringBuilder();

                // Text joins every string item in order and skips numbers, so strings replaced
                // during pairing still appear in it.
                foreach(var o in glyphs)
                {
                    if(o.IsString())
                    {
                        textSink.Append(o.ToText().ToString());
                    }
                }
                
                this.text = textSink.ToString();

            }
        }

        /// <summary>
        /// Write this operator to content stream.
        /// </summary>
        /// <param name="result">Result</param>
        internal override void WriteOperands(StringBuilder result)
        {

            // Writes the source array as read, not the current positions.
            TextArrayOperand array = GetSource() as TextArrayOperand;
            if (array != null)
            {
                result.Append(string.Format("{0}", AppendOperlands(array.GetArray())));
                result.Append(array.EOL());
            }
        }
    }
}
