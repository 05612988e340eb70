using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents a state of the text appearance in the <see cref="T:DraneZo.LogicalStructure.StructureElement" />.
	/// </summary>
	public class StructureTextState
	{
		/// <summary>
		/// Every field is nullable, and null means not set. This lets MergeDefaults tell explicit
		/// values from gaps, and lets ToTextState leave TextState's own values for the gaps.
		/// </summary>
		private DraneZo.Text.Font font;
		private float? fontSize;
		private FontStyles? fontStyle;
		private Color foregroundColor;
		private Color backgroundColor;
		private bool? underline;
		private bool? strikeOut;
		private bool? superscript;
		private bool? subscript;
		private float? horizontalScaling;
		private float? lineSpacing;
		private float? characterSpacing;
		private float? wordSpacing;
		private MarginInfo marginInfo;

		internal StructureTextState()
		{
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
			marginInfo = null;
		}

		/// <summary>Font setting for the text. Currently used for text search of structure elements.</summary>
		public DraneZo.Text.Font Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
			}
		}

		/// <summary>Text font size, Currently used for text search of structure elements.</summary>
		public float? FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}

		/// <summary>Font style. Currently used for text search of structure elements.</summary>
		/// <seealso cref="T:DraneZo.Text.FontStyles" />
		public FontStyles? FontStyle
		{
			get
			{
				return fontStyle;
			}
			set
			{
				fontStyle = value;
			}
		}

		/// <summary>Text foreground color. Currently used for markup of structure elements.</summary>
		public Color ForegroundColor
		{
			get
			{
				return foregroundColor;
			}
			set
			{
				foregroundColor = value;
			}
		}

		/// <summary>Text background color. Currently used for markup of structure elements.</summary>
		public Color BackgroundColor
		{
			get
			{
				return backgroundColor;
			}
			set
			{
				backgroundColor = value;
			}
		}

		/// <summary>Gets or sets the option whether text would be marked as underlined. Currently used for markup of structure elements.</summary>
		public bool? Underline
		{
			get
			{
				return underline;
			}
			set
			{
				underline = value;
			}
		}

		/// <summary>Gets or sets the option whether text would be marked as striked out. Currently used for markup of structure elements.</summary>
		public bool? StrikeOut
		{
			get
			{
				return strikeOut;
			}
			set
			{
				strikeOut = value;
			}
		}

		/// <summary>Gets or sets the option whether text would be marked as superscript. Currently used for markup of structure elements.</summary>
		public bool? Superscript
		{
			get
			{
				return superscript;
			}
			set
			{
				superscript = value;
			}
		}

		/// <summary>Gets or sets the option whether text would be marked as subscript. Currently used for markup of structure elements.</summary>
		public bool? Subscript
		{
			get
			{
				return subscript;
			}
			set
			{
				subscript = value;
			}
		}

		/// <summary>Gets or sets text character horizontal scaling. Currently used for markup of structure elements.</summary>
		public float? HorizontalScaling
		{
			get
			{
				return horizontalScaling;
			}
			set
			{
				horizontalScaling = value;
			}
		}

		/// <summary>Gets or sets text line spacing. Currently used for markup of structure elements.</summary>
		public float? LineSpacing
		{
			get
			{
				return lineSpacing;
			}
			set
			{
				lineSpacing = value;
			}
		}

		/// <summary>Gets or sets the text character spacing. Currently used for markup of structure elements.</summary>
		public float? CharacterSpacing
		{
			get
			{
				return characterSpacing;
			}
			set
			{
				characterSpacing = value;
			}
		}

		/// <summary>Gets or sets the text word spacing. Currently used for markup of structure elements.</summary>
		public float? WordSpacing
		{
			get
			{
				return wordSpacing;
			}
			set
			{
				wordSpacing = value;
			}
		}

		/// <summary>Gets or sets text margin information. Currently used for markup of structure elements.</summary>
		public MarginInfo MarginInfo
		{
			get
			{
				return marginInfo;
			}
			set
			{
				marginInfo = value;
			}
		}

		/// <summary>
		/// Fills only the unset fields with the paragraph defaults, so values set before the call
		/// win.
		/// </summary>
		internal void ApplyParagraphDefaults()
		{
			new TextState();
			MergeDefaults(StyleDefaults.GetDefaultTextState(StructureTypeStandard.P));
		}

		/// <summary>
		/// A default is copied only into a field that is still unset, so when several default sets
		/// are merged the first value found is kept. Font, the colors and MarginInfo are assigned
		/// by reference, so they are the same objects as in defaults. defaults must not be null.
		/// </summary>
		internal void MergeDefaults(StructureTextState defaults)
		{
			if (font == null)
			{
				font = defaults.Font;
			}
			if (!fontSize.HasValue)
			{
				fontSize = defaults.FontSize;
			}
			if (!fontStyle.HasValue)
			{
				fontStyle = defaults.FontStyle;
			}
			if (foregroundColor == null)
			{
				foregroundColor = defaults.ForegroundColor;
			}
			if (backgroundColor == null)
			{
				backgroundColor = defaults.BackgroundColor;
			}
			if (!underline.HasValue)
			{
				underline = defaults.Underline;
			}
			if (!strikeOut.HasValue)
			{
				strikeOut = defaults.StrikeOut;
			}
			if (!superscript.HasValue)
			{
				superscript = defaults.Superscript;
			}
			if (!subscript.HasValue)
			{
				subscript = defaults.Subscript;
			}
			if (!horizontalScaling.HasValue)
			{
				horizontalScaling = defaults.HorizontalScaling;
			}
			if (!lineSpacing.HasValue)
			{
				lineSpacing = defaults.LineSpacing;
			}
			if (!characterSpacing.HasValue)
			{
				characterSpacing = defaults.CharacterSpacing;
			}
			if (!wordSpacing.HasValue)
			{
				wordSpacing = defaults.WordSpacing;
			}
			if (marginInfo == null)
			{
				marginInfo = defaults.MarginInfo;
			}
		}

		/// <summary>
		/// A new TextState is built on each call, and only the fields that are set are assigned to
		/// it.
		/// </summary>
		internal TextState ToTextState()
		{
			TextState textState = new TextState();
			if (font != null)
			{
				textState.Font = font;
			}
			if (fontSize.HasValue)
			{
				textState.FontSize = fontSize.Value;
			}
			if (fontStyle.HasValue)
			{
				textState.FontStyle = fontStyle.Value;
			}
			if (foregroundColor != null)
			{
				textState.ForegroundColor = foregroundColor;
			}
			if (backgroundColor != null)
			{
				textState.BackgroundColor = backgroundColor;
			}
			if (underline.HasValue)
			{
				textState.Underline = underline.Value;
			}
			if (strikeOut.HasValue)
			{
				textState.StrikeOut = strikeOut.Value;
			}
			if (superscript.HasValue)
			{
				textState.Superscript = superscript.Value;
			}
			if (subscript.HasValue)
			{
				textState.Subscript = subscript.Value;
			}
			if (horizontalScaling.HasValue)
			{
				textState.HorizontalScaling = horizontalScaling.Value;
			}
			if (lineSpacing.HasValue)
			{
				textState.LineSpacing = lineSpacing.Value;
			}
			if (characterSpacing.HasValue)
			{
				textState.CharacterSpacing = characterSpacing.Value;
			}
			if (wordSpacing.HasValue)
			{
				textState.WordSpacing = wordSpacing.Value;
			}
			return textState;
		}
	}
}
