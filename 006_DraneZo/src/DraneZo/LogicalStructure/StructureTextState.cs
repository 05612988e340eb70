using System;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	/// <summary> Represents state of the text object. </summary>
	/// <remarks> The text state operators may be used to cause text to be rendered with a 
	/// particular font, size, etc. The values of these parameters are included for 
	/// every chunk of text in the document structure, as indicated by the RT attribute 
	/// and its values. These attributes override the ones specified in the text state 
	///  (contained in a graphics state dictionary) in effect at the time that the 
	/// marked-content sequence takes effect.
	/// </remarks>
	public class StructureTextState
	{
		/// <summary> Font of the text object. </summary>
		private Font font;
		
		/// <summary> Font size of the text object. </summary>
		private float? fontSize;
		
		/// <summary> Font style of the text object. </summary>
		private FontStyles? fontStyle;
		
		/// <summary> Foreground color of the text object. </summary>
		private Color foregroundColor;
		
		/// <summary> Background color of the text object. </summary>
		private Color backgroundColor;
		
		/// <summary> True, if underline is enabled, false otherwise. </summary>
		private bool? underline;
		
		/// <summary> True, if strikeout is enabled, false otherwise. </summary>
		private bool? strikeOut;
		
		/// <summary> True, if superscript is enabled, false otherwise. </summary>
		private bool? superscript;
		
		/// <summary> True, if subscript is enabled, false otherwise. </summary>
		private bool? subscript;
		
		/// <summary> Horizontal scaling of the text object. </summary>
		private float? horizontalScaling;
		
		/// <summary> Line spacing of the text object. </summary>
		private float? lineSpacing;

		/// <summary> Character spacing of the text object. </summary>
		private float? characterSpacing;

		/// <summary> Word Spacing of the text object. </summary>
		private float? wordSpacing;

		/// <summary> Margin of the text object. </summary>
		private MarginInfo marginInfo;

		
		/// <summary> Text Alignment of the text object. </summary>
		private HorizontalAlignment? textAlignmentHorizontal;
		
		/// <summary> Vertical Text Alignment of the text object. </summary>
		private VerticalAlignment? textAlignmentVertical;

        /// <summary>
        /// Extra tri-state flag with no public accessor. Null means unset, so MergeFrom fills it
        /// from the parent like every other field.
        /// </summary>
        private bool? extraFlagOne;

        private bool? extraFlagTwo;
		
        private bool? extraFlagThree;
		
        private bool? extraFlagFour;
		
		/// <summary> Initializes new instance of StructureTextState. </summary>
		internal StructureTextState() 
		{
            // Every field starts null so that MergeFrom can tell an unset value from one set
            // explicitly, including an explicit false or zero.
            font = null;
            fontSize = null;
            fontStyle = null;
            foregroundColor = null;
            backgroundColor = null;
            underline = null;
            strikeOut = null;
            superscript = null;
            subscript = null;
            horizontalScaling = null;
            lineSpacing = null;
            characterSpacing = null;
            wordSpacing = null;
            this.marginInfo = null;
            this.textAlignmentHorizontal = null;
            this.textAlignmentVertical = null;
            this.extraFlagOne = null;
            this.extraFlagTwo = null;
            this.extraFlagThree = null;
            this.extraFlagFour = null;
		}
		
		/// <summary> Gets the font property of the text object. </summary>
		public Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}
		
		/// <summary> Gets the font size property of the text object. </summary>
		public float? FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize = value;
			}
		}
		
		/// <summary> Gets the font style property of the text object. </summary>
		public FontStyles? FontStyle
		{
			get
			{
				return this.fontStyle;
			}
			set
			{
				this.fontStyle = value;
			}
		}
		
		/// <summary> Gets the foreground color property of the text object. </summary>
		public Color ForegroundColor
		{
			get
			{
				return this.foregroundColor;
			}
			set
			{
				this.foregroundColor = value;
			}
		}
		
		/// <summary> Gets the background color property of the text object. </summary>
		public Color BackgroundColor
		{
			get
			{
				return this.backgroundColor;
			}
			set
			{
				this.backgroundColor = value;
			}
		}
		
		/// <summary> Gets the underline flag of the text object. </summary>
		public bool? Underline
		{
			get
			{
				return this.underline;
			}
			set
			{
				this.underline = value;
			}
		}
		
		/// <summary> Gets the strike out flag of the text object. </summary>
		public bool? StrikeOut
		{
			get
			{
				return this.strikeOut;
			}
			set
			{
				this.strikeOut = value;
			}
		}
		
		/// <summary> Gets the superscript flag of the text object. </summary>
		public bool? Superscript
		{
			get
			{
				return this.superscript;
			}
			set
			{
				this.superscript = value;
			}
		}
		
		/// <summary> Gets the subscript flag of the text object. </summary>
		public bool? Subscript
		{
			get
			{
				return this.subscript;
			}
			set
			{
				this.subscript = value;
			}
		}
		
		/// <summary> Gets the horizontal scaling property of the text object. </summary>
		public float? HorizontalScaling
		{
			get
			{
				return this.horizontalScaling;
			}
			set
			{
				this.horizontalScaling = value;
			}
		}
		
		/// <summary> Gets the line spacing property of the text object. </summary>
		public float? LineSpacing
		{
			get
			{
				return this.lineSpacing;
			}
			set
			{
				this.lineSpacing = value;
			}
		}
		
		/// <summary> Gets the character spacing property of the text object. </summary>
		public float? CharacterSpacing
		{
			get
			{
				return this.characterSpacing;
			}
			set
			{
				this.characterSpacing = value;
			}
		}
		
		/// <summary> Gets the word spacing property of the text object. </summary>
		public float? WordSpacing
		{
			get
			{
				return this.wordSpacing;
			}
			set
			{
				this.wordSpacing = value;
			}
		}
		
		/// <summary> Gets the margin of the text object. </summary>
		[Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
		public MarginInfo MarginInfo
		{
			get
			{
				return this.marginInfo;
			}
			set
			{
				this.marginInfo = value;
			}
		}
		
	    internal HorizontalAlignment? GetHorizontalAlignment()
		{
			return this.textAlignmentHorizontal;
		}

	    internal void SetHorizontalAlignment(HorizontalAlignment? value)
		{
			this.textAlignmentHorizontal = value;
		}

        internal VerticalAlignment? GetVerticalAlignment()
		{
			return this.textAlignmentVertical;
		}

        internal void SetVerticalAlignment(VerticalAlignment? value)
		{
			this.textAlignmentVertical = value;
		}

		internal bool? GetExtraFlagOne()
		{
			return this.extraFlagOne;
		}

		internal void SetExtraFlagOne(bool? value)
		{
			this.extraFlagOne = value;
		}

		internal bool? GetExtraFlagTwo()
		{
            return this.extraFlagTwo;
        }

		internal void SetExtraFlagTwo(bool? value)
		{
            this.extraFlagTwo = value;
        }
		
		internal bool? GetExtraFlagThree()
		{
            return this.extraFlagThree;
        }

		internal void SetExtraFlagThree(bool? value)
		{
            this.extraFlagThree = value;
        }
		
		internal bool? GetExtraFlagFour()
		{
            return this.extraFlagFour;
        }

		internal void SetExtraFlagFour(bool? value)
		{
            this.extraFlagFour = value;
        }

        /// <summary>
        /// Fills only the values still unset from the standard paragraph style. Values set earlier
        /// or merged from a parent take precedence, so call this after merging from parents.
        /// </summary>
        internal void ApplyParagraphDefaults() 
		{
			MergeFrom(ElementStyles.GetParagraphStyle(StructureTypeStandard.P));
		}

        /// <summary>
        /// Copies each parent value only where this state has none, so a value set here is never
        /// overwritten. A parent value that is itself null leaves the field unset. A null
        /// parentTextState throws on the first access. Repeated calls are harmless, because fields
        /// already filled are skipped. Reference values such as Font, colors and MarginInfo are
        /// shared with the parent, not copied.
        /// </summary>
        internal void MergeFrom(StructureTextState parentTextState) 
		{
            if (this.font == null)
                this.font = parentTextState.Font;
            if (!this.fontSize.HasValue)
                this.fontSize = parentTextState.FontSize;
            if (!this.fontStyle.HasValue)
                this.fontStyle = parentTextState.FontStyle;
            if (this.foregroundColor == null)
                this.foregroundColor = parentTextState.ForegroundColor;
            if (this.backgroundColor == null)
                this.backgroundColor = parentTextState.BackgroundColor;
            if (!this.underline.HasValue)
                this.underline = parentTextState.Underline;
            if (!this.strikeOut.HasValue)
                this.strikeOut = parentTextState.StrikeOut;
            if (!this.superscript.HasValue)
                this.superscript = parentTextState.Superscript;
            if (!this.subscript.HasValue)
                this.subscript = parentTextState.Subscript;
            if (!this.horizontalScaling.HasValue)
                this.horizontalScaling = parentTextState.HorizontalScaling;
            if (!this.lineSpacing.HasValue)
                this.lineSpacing = parentTextState.LineSpacing;
            if (!this.characterSpacing.HasValue)
                this.characterSpacing = parentTextState.CharacterSpacing;
            if (!this.wordSpacing.HasValue)
                this.wordSpacing = parentTextState.WordSpacing;
            // The parent is read through the obsolete MarginInfo property, so margins still
            // inherit like the other values.
            if (this.marginInfo == null)
                this.marginInfo = parentTextState.MarginInfo;
            // Alignment and the extra flags have only internal accessors, so they are merged
            // through the get and set methods.
            if (!this.GetHorizontalAlignment().HasValue)
                this.SetHorizontalAlignment(parentTextState.GetHorizontalAlignment());
            if (!this.GetVerticalAlignment().HasValue)
                this.SetVerticalAlignment(parentTextState.GetVerticalAlignment());
            if (!this.GetExtraFlagOne().HasValue)
                this.SetExtraFlagOne(parentTextState.GetExtraFlagOne());
            if (!this.GetExtraFlagTwo().HasValue)
                this.SetExtraFlagTwo(parentTextState.GetExtraFlagTwo());
            if (!this.GetExtraFlagThree().HasValue)
                this.SetExtraFlagThree(parentTextState.GetExtraFlagThree());
            if (!this.GetExtraFlagFour().HasValue)
                this.SetExtraFlagFour(parentTextState.GetExtraFlagFour());
		}
		
		/// <summary>
		/// Builds a new TextState and assigns only the values that are set, so unset values keep
		/// TextState's own defaults. Margin, alignment and the extra flags are not carried over.
		/// </summary>
		internal TextState ToTextState()
		{
			TextState textState = new TextState();
			if (font != null)
				textState.Font = font;
			if (fontSize.HasValue)
				textState.FontSize = fontSize.Value;
			if (fontStyle.HasValue)
				textState.FontStyle = fontStyle.Value;
			if (foregroundColor != null)
			    textState.ForegroundColor = foregroundColor;
			if (backgroundColor != null)
			    textState.BackgroundColor = backgroundColor;
			if (underline.HasValue)
				textState.Underline = underline.Value;
			if (strikeOut.HasValue)
				textState.StrikeOut = strikeOut.Value;
			if (superscript.HasValue)
				textState.Superscript = superscript.Value;
			if (subscript.HasValue)
				textState.Subscript = subscript.Value;
			if (horizontalScaling.HasValue)
				textState.HorizontalScaling = horizontalScaling.Value;
			if (lineSpacing.HasValue)
				textState.LineSpacing = lineSpacing.Value;
			if (characterSpacing.HasValue)
				textState.CharacterSpacing = characterSpacing.Value;
			if (wordSpacing.HasValue)
				textState.WordSpacing = wordSpacing.Value;
			return textState;
		}
	}
}
