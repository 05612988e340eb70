/*
 * Models a text-showing operator whose operand is an array mixing strings and numbers, kept as
 * GlyphPosition entries that pair a text with an optional position. Parsed instances walk the
 * array once, keeping the raw operands in textOperands and grouping each text with the number that
 * follows it. Directly built instances start with only glyphPositions, and Text stays null for
 * them. Clone rebuilds textOperands from glyphPositions, so any ToString call made after a Clone
 * prints those rebuilt operands.
 */
namespace DraneZo.Operators
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Sets glyphs position and shows text.
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Raw operands in array order; when non-null, ToString prints these instead of
        /// GlyphPositions.
        /// </summary>
        internal List<IPdfObject> textOperands;
        private string text;
        private IEnumerable<GlyphPosition> glyphPositions;

        internal SetGlyphsPositionShowText(int pos, GlyphPositionGroup c) : base(pos, (IReadableStream)c)
        {
            this.initShowTextKern(c);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGlyphsPositionShowText" /> class.
        /// </summary>
        /// <param name="glyphPositions">Glyph positions to show.</param>
        public SetGlyphsPositionShowText(IEnumerable<GlyphPosition> glyphPositions) : base(-1, (IReadableStream)null)
        {
            this.glyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets the glyph positions.
        /// </summary>
        /// <value>
        /// The sequence of texts and glyph positioning.
        /// </value>
        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get { return this.glyphPositions; }
        }

        /// <summary>
        /// Gets a text contained in the operator.
        /// </summary>
        public override string Text
        {
            get { return this.text; }
        }

        /// <summary>
        /// Performs actions for the operator.
        /// </summary>
        /// <param name="visitor">A <see cref="IOperatorSelector">operators visitor</see> that
        /// visits the current operator.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Return string representation of the operator.
        /// </summary>
        /// <returns>String representation of the operator.</returns>
        public override string ToString()
        {
            StringBuilder vals = new StringBuilder();

            if (textOperands != null)
            {
                foreach (IPdfObject obj in textOperands)
                {
                    if (vals.Length > 0)
                    {
                        vals.Append(' ');
                    }

                    // Expanded operands are written as escaped, parenthesized strings and default
                    // ones are written as they are; operands that are neither are left out of the
                    // output.
                    if (obj.IsExpanded())
                    {
                        vals.Append("(" + EscapeString(obj.ToString()) + ")");
                    }
                    else if (obj.IsDefault())
                    {
                        vals.Append(obj.ToString());
                    }
                }
            }
            else
            {
                // Each text is followed by its position only when it has one, matching the order
                // that parsing groups them in.
                foreach (GlyphPosition item in GlyphPositions)
                {
                    if (vals.Length > 0)
                    {
                        vals.Append(' ');
                    }

                    // Text.
                    vals.Append("(" + EscapeString(item.Text) + ")");

                    // Position, only when the item has one.
                    if (item.HasPosition())
                    {
                        vals.Append(' ');
                        vals.Append(item.Position);
                    }
                }
            }

            return string.Format("[{0}] TJ", vals.ToString());
        }

        internal override IReadableStream Clone()
        {
            // With no glyph positions, an empty group is returned and textOperands is left
            // untouched.
            if (this.glyphPositions == null)
            {
                return new GlyphPositionGroup();
            }

            // Overwrites textOperands as a side effect, which changes what later ToString calls
            // print.
            this.textOperands = new List<IPdfObject>();

            foreach (GlyphPosition item in this.glyphPositions)
            {
                // Each text becomes a string operand, followed by a numeric operand when it has a
                // position.
                IBookmarkItem stringParam = new PdfString(this.getComments(), item.Text);
                this.textOperands.Add((IPdfObject)stringParam);

                if (item.HasPosition())
                {
                    INumericValue numberParam = new NumberValue(item.Position);
                    this.textOperands.Add((IPdfObject)numberParam);
                }
            }

            // The operands are wrapped in a list object that becomes the new group's items.
            AnnotationChangeRecord arrayParam = new AnnotationChangeRecord(this.getComments());
            ((IObjectList)arrayParam).AddRange(this.textOperands.ToArray());
            return new GlyphPositionGroup((IObjectList)arrayParam);
        }

        private void initShowTextKern(GlyphPositionGroup c)
        {
            // Both collections are reset, so parsing always starts from an empty state.
            this.textOperands = new List<IPdfObject>();

            this.glyphPositions = new List<GlyphPosition>();

            if (c.GetItems() != null)
            {
                IObjectList value = c.GetItems();

                if (value != null)
                {
                    this.text = null;
                    double position = 0;

                    foreach (IPdfObject item in value)
                    {
                        this.textOperands.Add(item);

                        // An item with a string parameter becomes the pending text; if a text is
                        // already pending, that one is first stored without a position.
                        if (item.GetStringParameter() != null)
                        {
                            // A string still pending is kept, without a position.
                            if (this.text != null)
                            {
                                ((List<GlyphPosition>)this.glyphPositions).Add(new GlyphPosition(this.text));
                            }
                            this.text = item.GetStringParameter().GetStringValue();
                        }

                        // A number closes the pending text as a positioned entry, while a number
                        // with no pending text adds nothing to glyphPositions. Example: (A) -50
                        // (B) (C) 20 30 yields A at -50, B without a position, and C at 20, and
                        // the 30 is only kept in textOperands.
                        if (item.GetFilter() != null)
                        {
                            position = item.GetFilter().GetDouble();

                            if (this.text != null)
                            {
                                ((List<GlyphPosition>)this.glyphPositions).Add(new GlyphPosition(this.text, position));
                                this.text = null;
                            }
                        }
                    }

                    // A text at the end of the array with no number after it is kept without a
                    // position.
                    if (this.text != null)
                    {
                        ((List<GlyphPosition>)this.glyphPositions).Add(new GlyphPosition(this.text));
                    }
                }
                else
                {
                    throw new ArgumentException("Text show operator must be initialized with the array operator");
                }
            }

            // Text is then rebuilt by joining the expanded operands without separators, replacing
            // the field's use as the pending-text holder.
            StringBuilder vals = new StringBuilder();
            foreach (IPdfObject obj in this.textOperands)
            {
                if (obj.IsExpanded())
                {
                    vals.Append(obj.GetStringParameter().ToString());
                }
            }

            this.text = vals.ToString();
        }

        internal override void writeOperatorName(StringBuilder sbuf)
        {
            GlyphPositionGroup group = GetParameter() as GlyphPositionGroup;

            if (group != null)
            {
                // Writes the stored group's item list rather than glyphPositions, then appends the
                // tag.
                sbuf.Append(string.Format(" {0}", writeParam(group.GetItems())));
                sbuf.Append(group.GetTag());
            }
        }
    }
}
