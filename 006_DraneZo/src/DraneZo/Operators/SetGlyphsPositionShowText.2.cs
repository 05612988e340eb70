using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;
using DraneZo.Engine;
using System.Linq;
using DraneZo.Engine.PixelType;
using DraneZo.Engine.LicenseConditions;
using DraneZo.Engine.Text;
using DraneZo.Engine.Text.Shaping;

namespace DraneZo.Operators
{
    /// <summary>
    /// Represents operator that shows glyphs with specific offsets.
    /// </summary>
    public class SetGlyphsPositionShowText : TextShowOperator
    {
        /// <summary>
        /// Raw operand items. They are filled during parsing and rebuilt by ToContentItem. ToString
        /// prefers them over GlyphPositions whenever they are non-null.
        /// </summary>
        internal List<IPage> operands;
        private string _source;
        private IEnumerable<GlyphPosition> _glyphPositions;

        internal SetGlyphsPositionShowText(int offset, TextShowOperand obj) : base(offset, obj)
        {
            ParseArguments(obj);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetGlyphsPositionShowText"/> class.
        /// </summary>
        /// <param name="glyphPositions">Glyph offset collection.</param>
        public SetGlyphsPositionShowText (IEnumerable<GlyphPosition> glyphPositions) : base(-1, (IContentStream)null)
        {
            // The operands list is left null here, so ToString falls back to GlyphPositions. Text
            // stays null because _source is only set by parsing.
            _glyphPositions = glyphPositions;
        }

        /// <summary>
        /// Gets the collection of offsets of either operands individual glyphs or offsets of <see cref="TextState.TextLeading"/> units for each glyph.
        /// Use <see cref="Text"/> property to extract glyphs itself.
        /// </summary>
        public IEnumerable<GlyphPosition> GlyphPositions
        {
            get
            {
                return _glyphPositions;
            }
        }

        /// <summary>
        /// Gets text operand as <see cref="string"/>.
        /// </summary>
        public override string Text
        {
            get
            {
                return _source;
            }
        }

        /// <summary>
        /// Accepts operator visitor.
        /// </summary>
        /// <param name="visitor">Operator visitor.</param>
        public override void Accept(IOperatorSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (operands != null)
            {
                foreach (var obj in operands)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }

                    // Items with contents are written as encoded strings between the resource
                    // delimiters, and numbers are written as they are. Any other item is skipped.
                    if (obj.HasContents())
                    { //string
                        sb.Append(ResourceStrings.GetText(-924833420) + Operator.EncodeString(obj.ToString()) + ResourceStrings.GetText(-924833396));
                    }
                    else if (obj.IsNumber())
                    { //number
                        sb.Append(obj.ToString());
                    }
                }
            }
            else
            {
                // Each entry is written as its encoded text followed by its Position when it has one.
                foreach (var pos in GlyphPositions)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }

                    sb.Append(ResourceStrings.GetText(-924833420) + Operator.EncodeString(pos.Text) + ResourceStrings.GetText(-924833396));
                    if (pos.HasPosition())
                    {
                        sb.Append(' ');
                        sb.Append(pos.Position);
                    }
                }
            }

            return string.Format(ResourceStrings.GetText(-924014979), sb.ToString());
        }

        private void ParseArguments(TextShowOperand arguments)
        {
            // parse args.
            operands = new List<IPage>();

			// The list is assigned before it is filled, so GlyphPositions is an empty list rather
			// than null when there is no array.
			var positions = new List<GlyphPosition>();
			_glyphPositions = positions;
            if (arguments.GetArray() != null)
            {
                var array = arguments.GetArray();
                if (array != null)
                {
                    // A text is paired with the first number that follows it, and then the pending
                    // text is cleared. A number with no pending text is dropped. A second text
                    // before any number adds the first without a position. Example: ("AB", -120,
                    // "C") gives ("AB", -120) and ("C").
                    string text = null;
                    double pos = 0.0;

                    foreach (var o in array)
                    {
                        // Every item is kept in operands, including ones that are neither text nor
                        // number, so ToString sees the full sequence.
                        operands.Add(o);
                        if (o.GetAnnotations() != null)
                        {
                            //text
                            if (text != null)
                            {
                                positions.Add(new GlyphPosition(text));
                            }
                            text = o.GetAnnotations().GetLanguage();
                        }
                        if (o.GetSize() != null)
                        {
                            //coords
                            pos = o.GetSize().ToDouble();
                            if (text != null)
                            {
                                positions.Add(new GlyphPosition(text, pos));
                                text = null;
                            }
                        }
                    }

                    // Trailing text with no number after it becomes a GlyphPosition without a
                    // position.
                    if (text != null)
                    {
                        positions.Add(new GlyphPosition(text));
                    }
                }
                else
                {
                    throw new System.ArgumentException(ResourceStrings.GetText(-924014964));
                }
            }

            // produce full source text
            var sb = new StringBuilder();

            // Only items with contents count toward the text, so Text is the concatenated strings
            // without any offsets.
            foreach (var o in operands)
            {
                if (o.HasContents())
                {
                    sb.Append(o.GetAnnotations().ToString());
                }
            }

            _source = sb.ToString();
        }
        internal override void WriteTo(StringBuilder builder)
        {
            var array = GetOperands() as TextShowOperand;
            if (array != null)
            {
                // The whole array is written as one operand, followed by the operator name.
                builder.Append(string.Format(ResourceStrings.GetText(-924281230), GetString(array.GetArray())));
                builder.Append(array.GetName());
            }
        }

        internal override IContentStream ToContentItem()
        {
            // With no positions the result is an operand with no array.
            if (_glyphPositions == null)
            {
                return new TextShowOperand();
            }

            // This replaces the parsed operands, so ToString afterwards reflects the rebuilt
            // sequence. A number is emitted only for entries that have a position, which mirrors
            // the pairing done in parsing.
            operands = new List<IPage>();
            foreach (var pos in _glyphPositions)
            {
                var str = new DateValue(GetState(), pos.Text);
                operands.Add(str);

                if (pos.HasPosition())
                {
                    var num = new NumberObject(pos.Position);
                    operands.Add(num);
                }
            }

            IPageList arr = new OperandSequence(GetState());
            arr.Add(operands.ToArray());
            return new TextShowOperand(arr);
        }
    }
}
