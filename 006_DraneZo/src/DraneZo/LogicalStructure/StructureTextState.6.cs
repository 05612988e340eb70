/*
 * Collects optional text-formatting values for a structure element, where a null reference or an
 * empty nullable means the value is not set. MergeFrom fills only the unset fields from another
 * instance, so values set before the merge always win. ApplyParagraphDefaults runs that merge with
 * the default state that StyleResolver gives for the P type. ToTextState then copies every set
 * value except the margin onto a fresh TextState, and that TextState keeps its own defaults for
 * everything left unset.
 */
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
	public class StructureTextState
	{
		/// <summary>
		/// Null means unset; MergeFrom and ToTextState test it against null rather than HasValue.
		/// </summary>
		private Font font;

		private float? fontsize;

		private FontStyles? fontStyle;

		/// <summary>
		/// Both colors use null for unset, like the font and margin, while the remaining style
		/// values are nullable structs.
		/// </summary>
		private Color foregroundColor;

		private Color backgroundColor;

		private bool? underline;

		private bool? strikeOut;

		private bool? superScript;

		private bool? subScript;

		private float? horizontalScaling;

		private float? lineSpacing;

		private float? characterSpacing;

		private float? wordSpacing;

		private MarginInfo margin;

		public Font Font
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

		public float? FontSize
		{
			get
			{
				return fontsize;
			}
			set
			{
				fontsize = value;
			}
		}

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

		public bool? Superscript
		{
			get
			{
				return superScript;
			}
			set
			{
				superScript = value;
			}
		}

		public bool? Subscript
		{
			get
			{
				return subScript;
			}
			set
			{
				subScript = value;
			}
		}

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

		public MarginInfo MarginInfo
		{
			get
			{
				return margin;
			}
			set
			{
				margin = value;
			}
		}

		/// <summary>
		/// Internal, so instances come only from this assembly, for example from the lazy getter on
		/// TableCellElement; every field starts unset.
		/// </summary>
		internal StructureTextState()
		{
		}

		internal void ApplyParagraphDefaults()
		{
			TextState textState = new TextState();
			// Fills gaps from the paragraph defaults; fields already set on this instance stay as
			// they are.
			StructureTextState structureTextState = StyleResolver.GetDefaultTextState(StructureTypeStandard.P);
			MergeFrom(structureTextState);
		}

		/// <summary>
		/// For each field, keeps the current value and copies from defaulTS only when the field is
		/// unset, so a field that is also unset in defaulTS stays unset. Example: fontsize 12 with
		/// a default of 10 stays 12, while an unset underline with a default of true becomes true.
		/// defaulTS is read only for unset fields, so a null argument throws only when at least one
		/// field is unset.
		/// </summary>
		internal void MergeFrom(StructureTextState defaulTS)
		{
			if (font == null)
			{
				font = defaulTS.Font;
			}
			if (!fontsize.HasValue)
			{
				fontsize = defaulTS.FontSize;
			}
			if (!fontStyle.HasValue)
			{
				fontStyle = defaulTS.FontStyle;
			}
			if (foregroundColor == null)
			{
				foregroundColor = defaulTS.ForegroundColor;
			}
			if (backgroundColor == null)
			{
				backgroundColor = defaulTS.BackgroundColor;
			}
			if (!underline.HasValue)
			{
				underline = defaulTS.Underline;
			}
			if (!strikeOut.HasValue)
			{
				strikeOut = defaulTS.StrikeOut;
			}
			if (!superScript.HasValue)
			{
				superScript = defaulTS.Superscript;
			}
			if (!subScript.HasValue)
			{
				subScript = defaulTS.Subscript;
			}
			if (!horizontalScaling.HasValue)
			{
				horizontalScaling = defaulTS.HorizontalScaling;
			}
			if (!lineSpacing.HasValue)
			{
				lineSpacing = defaulTS.LineSpacing;
			}
			if (!characterSpacing.HasValue)
			{
				characterSpacing = defaulTS.CharacterSpacing;
			}
			if (!wordSpacing.HasValue)
			{
				wordSpacing = defaulTS.WordSpacing;
			}
			if (margin == null)
			{
				margin = defaulTS.MarginInfo;
			}
		}

		/// <summary>
		/// Builds a new TextState on each call, so later changes to this instance do not reach a
		/// TextState already returned; MarginInfo has no counterpart here and is not carried over.
		/// </summary>
		internal TextState ToTextState()
		{
			TextState textState = new TextState();
			if (font != null)
			{
				textState.Font = font;
			}
			if (fontsize.HasValue)
			{
				textState.FontSize = fontsize.Value;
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
			if (superScript.HasValue)
			{
				textState.Superscript = superScript.Value;
			}
			if (subScript.HasValue)
			{
				textState.Subscript = subScript.Value;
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
