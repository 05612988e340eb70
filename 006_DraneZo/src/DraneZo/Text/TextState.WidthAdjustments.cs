/*
 * Holds the text formatting of a fragment or segment: font, size, colors, spacing, scaling,
 * decorations, sub/superscript and rendering mode. A bit set records which of these were set
 * explicitly. A state is either standalone, where setters only change fields, or bound to content
 * through BindToContext; a bound state's getters read the live operator and graphics state, and
 * its setters call segment.FlushEdits and then write the value back into the bound line or command
 * element. MergeWithDefaults, ApplyChangesFrom and CopySetProperties move explicitly set values
 * between states, filling gaps from content defaults or from a fragment's segment. MeasureString
 * builds widths from the font, character spacing, horizontal scaling and per-index width
 * adjustments, and caches them per string until a width-affecting property changes.
 */
using System;
using System.Drawing;
using System.Xml;
using DraneZo.Text;
using Font = DraneZo.Text.Font;

namespace DraneZo.Text
{
	/// <summary>
	///     Represents a state of the text.
	///     Stored in the <see cref="DraneZo.Text.TextFragment" /> entity.
	/// </summary>
	public partial class TextState
	{
		/// <summary>
		/// Backing fields read and written raw by the Get/Set helpers below; the public properties
		/// add the set-flag bookkeeping and, for bound states, the write-back to content.
		/// </summary>
		private bool underline;
		private bool strikeOut;
		private bool bold;
		private bool italic;
		private Color backgroundColor;
		private float characterSpacing;
		private float lineSpacing;
		private bool subscript;
		private bool superscript;
		/// <summary>
		/// True while FontSize holds the shrunken sub/superscript size, so the 0.583 factor is
		/// applied once and undone once rather than compounding on repeated sets.
		/// </summary>
		private bool widthScaleFactorFlag;
		private Matrix textMatrix;
		private float wordSpacing;
		private bool invisible;
		private TextRenderingMode renderingMode;
		private FontStyles fontStyle;
		private float fontSize;
		private bool hasWidthAdjustments;
		/// <summary>
		/// Extra width per character index; MeasureStringCore adds every value whose key is below
		/// the measured string's length.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, double> partsWidths;
		/// <summary>
		/// state, commands, textIteratorState and textGraphics are filled by BindToContext and
		/// reset to null by Unbind.
		/// </summary>
		private TextOperatorState state;
		private TextElement2 commands;
		/// <summary>
		/// The owning segment, set by the segment constructor; bound-mode setters call its
		/// FlushEdits before writing to the line, and Unbind leaves it in place.
		/// </summary>
		private TextSegment segment;
		private CachedForm textIteratorState;
		private double baselineShift;
		private double tabStopOffset;
		private EventHandler fontChanged;
		private EventHandler layoutChanged;
		private FontSizeHolder textGraphics;
		/// <summary>
		/// Width cache keyed only by the measured string, so a change that alters widths has to
		/// call ClearMeasureCache or stale widths are returned.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, double> measureCache;
		/// <summary>
		/// Set marker for Invisible, kept outside supportedStatesSet, so GetPropertySetFlags and
		/// SetPropertySetFlags do not carry it.
		/// </summary>
		private bool invisibilitySet;
		/// <summary>
		/// Bit set of explicitly assigned properties; each IsXxxSet property tests or toggles one
		/// SupportedStates bit.
		/// </summary>
		private SupportedStates supportedStatesSet;
		private Font font;
		/// <summary>
		/// True only after the parameterless constructor; GetFontOrDefault then fills a null font
		/// from the default provider once and clears this flag.
		/// </summary>
		private bool useDefaultFont;
		private TextStateSource sourceKind;
		private Color foregroundColor = Color.hdfj;
		private Color strokingColor = Color.hdfj;
		/// <summary>
		/// A percentage: 100 leaves widths unchanged, because MeasureStringCore multiplies by
		/// HorizontalScaling / 100.
		/// </summary>
		private float horizontalScaling = 100f;
		public readonly float TabstopDefaultValue = 8f;
		private VerticalAlignment verticalAlignment = VerticalAlignment.Bottom;
		private HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;
		private CoordinateOrigin coordinateOrigin = DraneZo.Text.CoordinateOrigin.Descender;
		private TabLeaderType tabLeader = TabLeaderType.None;

		/// <summary>
		/// Each member is a distinct power of two, so members combine with | and are tested with
		/// &amp;; there is no member for invisibility.
		/// </summary>
		[Flags]
		private enum SupportedStates
		{
			BackgroundColor = 1,
			Underline = 2,
			CharacterSpacing = 4,
			LineSpacing = 8,
			Font = 16,
			ForegroundColor = 32,
			HorizontalScaling = 64,
			TextMatrix = 128,
			WordSpacing = 256,
			FontStyle = 512,
			FontSize = 1024,
			HorizontalAlignment = 2048,
			VerticalAlignment = 4096,
			StrikeOut = 8192,
			SubSuperscript = 16384,
			StrokingColor = 32768,
			RenderingMode = 65536
		}

        /// <summary>
        /// Assigns through the public properties, so each value passed in is marked as set; Font is
        /// assigned before FontSize.
        /// </summary>
        internal TextState(Color background, Color foreground, FontStyles style, Font font, float fontSize)
        {
			BackgroundColor = background;
			ForegroundColor = foreground;
			FontStyle = style;
			Font = font;
			FontSize = fontSize;
        }

        /// <summary>
        /// Same as the constructor above, but converts the System.Drawing colors with Color.FromRgb
        /// first.
        /// </summary>
        internal TextState(System.Drawing.Color background, System.Drawing.Color foreground, FontStyles style, Font font, float fontSize)
		{
			BackgroundColor = Color.FromRgb(background);
			ForegroundColor = Color.FromRgb(foreground);
			FontStyle = style;
			Font = font;
			FontSize = fontSize;
		}

		/// <summary>
		/// Standalone state with no explicit properties; useDefaultFont lets the first font read
		/// fall back to the default font.
		/// </summary>
		public TextState()
		{
            SetSourceKind(TextStateSource.Standalone);
			useDefaultFont = true;
		}

		internal TextState(TextOperatorState textGraphicsState)
		{
		}

		/// <summary>
		/// Links the segment and this state both ways before anything else, so the segment can see
		/// its state during binding.
		/// </summary>
		internal TextState(TextSegment segment)
		{
			this.segment = segment;
			segment.TextState = this;

			// For a Content segment, binds to its line and copies character spacing, scaling, text
			// matrix, word spacing and rendering mode from the operator state, marking each as
			// set.
			if (segment.GetSegmentStatus() == TextStateSource.Content)
			{
				BindToContext(segment.GetLine());
				// Uses the raw setters and set markers rather than the properties, so these steps
				// only fill fields and push nothing back into the line.
				SetCharacterSpacingValue(state.dtey());
				IsCharacterSpacingSet = true;
				horizontalScaling = state.dtfw();
				IsHorizontalScalingSet = true;
				SetTextMatrix(new Matrix(state.dtfy().gqvl()));
				IsTextMatrixSet = true;
				SetWordSpacingValue(state.dtgg());
				IsWordSpacingSet = true;
				// An operator value of 3 makes the text invisible; invisibility is marked as set
				// only when true, while the rendering mode below is always recorded.
				SetInvisibleFlag(state.dtfa() == 3);
				if (GetInvisibleFlag())
				{
					IsInvisibilitySet = true;
				}

				SetRenderingModeValue((TextRenderingMode) state.dtfa());
				IsRenderingModeSet = true;
			}
			else
			{
				// Any other status leaves the state standalone, although the segment link is kept.
				SetSourceKind(TextStateSource.Standalone);
			}
		}

        /// <summary>
		/// Represents a state of the text.
		/// Stored in the <see cref="DraneZo.Text.TextFragment"/> entity.
		/// </summary>
		/// <param name="fontFamily">Font.</param>
		/// <param name="bold">Boldness</param>
		/// <param name="italic">Slant</param>
		public TextState(string fontFamily, bool bold, bool italic)
			: this()
		{
			// Bold and italic together give Bold | Italic, neither gives Regular; the font is then
			// looked up by family and style, which marks Font as set but not FontStyle.
			FontStyles style = FontStyles.Regular;
			if (bold)
			{
				style = FontStyles.Bold;
			}

			if (italic)
			{
				style |= FontStyles.Italic;
			}

			Font = FontRepository.FindFont(fontFamily, style);
		}

		internal bool GetUnderlineFlag()
		{
			return underline;
		}

		internal void SetUnderlineFlag(bool value)
		{
			underline = value;
		}

		internal bool GetStrikeOutFlag()
		{
			return strikeOut;
		}

		internal void SetStrikeOutFlag(bool value)
		{
			strikeOut = value;
		}

		internal bool GetBoldFlag()
		{
			return bold;
		}

		internal void SetBoldFlag(bool value)
		{
			bold = value;
		}

		internal bool GetItalicFlag()
		{
			return italic;
		}

		internal void SetItalicFlag(bool value)
		{
			italic = value;
		}

		internal Color GetBackgroundFill()
		{
			return backgroundColor;
		}

		internal void SetBackgroundFill(Color value)
		{
			backgroundColor = value;
		}

		internal float GetCharacterSpacingValue()
		{
			return characterSpacing;
		}

		internal void SetCharacterSpacingValue(float value)
		{
			characterSpacing = value;
		}

		internal float GetLineSpacingValue()
		{
			return lineSpacing;
		}

		internal void SetLineSpacingValue(float value)
		{
			lineSpacing = value;
		}

		/// <summary>
		/// The default font is looked up at most once, on the first call after the parameterless
		/// constructor; later calls return the field as is, even if it has since become null.
		/// </summary>
		internal Font GetFontOrDefault()
		{
			if (useDefaultFont)
			{
				font = font == null ? DefaultFontProvider.GetDefaultFont() : font;
				useDefaultFont = false;
			}

			return font;
		}

		internal void SetFontValue(Font value)
		{
			font = value;
		}

		internal Matrix GetTextMatrix()
		{
			return textMatrix;
		}

		internal void SetTextMatrix(Matrix value)
		{
			textMatrix = value;
		}

		internal float GetWordSpacingValue()
		{
			return wordSpacing;
		}

		internal void SetWordSpacingValue(float value)
		{
			wordSpacing = value;
		}

		internal bool GetInvisibleFlag()
		{
			return invisible;
		}

		internal void SetInvisibleFlag(bool value)
		{
			invisible = value;
		}

		internal TextRenderingMode GetRenderingModeValue()
		{
			return renderingMode;
		}

		internal void SetRenderingModeValue(TextRenderingMode value)
		{
			renderingMode = value;
		}

		internal FontStyles GetFontStyleValue()
		{
			return fontStyle;
		}

		internal void SetFontStyleValue(FontStyles value)
		{
			fontStyle = value;
		}

		internal float GetFontSizeValue()
		{
			return fontSize;
		}

		internal void SetFontSizeValue(float value)
		{
			fontSize = value;
		}

		internal bool GetHasAdjustments()
		{
			return hasWidthAdjustments;
		}

		internal void SetHasAdjustments(bool value)
		{
			hasWidthAdjustments = value;
		}

		internal System.Collections.Generic.Dictionary<int, double> GetWidthAdjustments()
		{
			return partsWidths;
		}

		internal void SetWidthAdjustments(System.Collections.Generic.Dictionary<int, double> value)
		{
			partsWidths = value;
		}

		/// <summary>
		/// Tab pseudo-tag.
		/// </summary>
		public string TabTag
		{
			get { return StringTable5.Lookup(-844433531); }
		}

		/// <summary>
		/// Adds the handler without a lock: it combines against a snapshot and retries with
		/// Interlocked.CompareExchange until no other thread replaced the delegate in between.
		/// </summary>
		internal void AddFontChangedHandler(EventHandler value)
		{
			EventHandler handler;
			EventHandler handler2;
			handler = this.fontChanged;
			do
			{
				handler2 = handler;
				EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value2, handler2);
			}
			while ((object)handler != (object)handler2);
		}

		/// <summary>
		/// Same retry loop with Delegate.Remove; removing a handler that is not attached leaves the
		/// list unchanged.
		/// </summary>
		internal void RemoveFontChangedHandler(EventHandler value)
		{
			EventHandler handler;
			EventHandler handler2;
			handler = this.fontChanged;
			do
			{
				handler2 = handler;
				EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.fontChanged, value2, handler2);
			} while ((object)handler != (object)handler2);
		}

		/// <summary>
		/// Same lock-free add for the layout-changed handlers, which the HorizontalScaling and
		/// FontSize setters raise.
		/// </summary>
		internal void AddLayoutChangedHandler(EventHandler value)
		{
			EventHandler handler;
			EventHandler handler2;
			handler = this.layoutChanged;
			do
			{
				handler2 = handler;
				EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.layoutChanged, value2, handler2);
			}
			while ((object)handler != (object)handler2);
		}

		/// <summary>
		/// Lock-free removal counterpart of AddLayoutChangedHandler.
		/// </summary>
		internal void RemoveLayoutChangedHandler(EventHandler value)
		{
			EventHandler handler;
			EventHandler handler2;
			handler = this.layoutChanged;
			do
			{
				handler2 = handler;
				EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.layoutChanged, value2, handler2);
			} while ((object)handler != (object)handler2);
		}

		/// <summary>
		/// Creates the cache lazily, because ClearMeasureCache leaves the field null.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, double> GetMeasureCache()
		{
			if (measureCache == null)
			{
				measureCache = new System.Collections.Generic.Dictionary<string, double>();
			}

			return measureCache;
		}

		private void SetMeasureCache(System.Collections.Generic.Dictionary<string, double> value)
		{
			measureCache = value;
		}

		/// <summary>
		/// The IfSet accessors return null for a property that was never set explicitly, so callers
		/// can tell an inherited value from a chosen one.
		/// </summary>
		internal Color GetBackgroundColorOrNull()
		{
			if (!IsBackgroundColorSet)
			{
				return null;
			}

			return GetBackgroundFill();
		}

		/// <summary>
		/// Each IsXxxSet property maps to one bit: true ORs the bit in, false clears it with AND
		/// NOT, and the other bits stay as they are.
		/// </summary>
		protected bool IsBackgroundColorSet
		{
			get { return (supportedStatesSet & SupportedStates.BackgroundColor) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.BackgroundColor;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.BackgroundColor);
				}
			}
		}

		internal bool? GetUnderlineIfSet()
		{
			if (!IsUnderlineSet)
			{
				return null;
			}

			return GetUnderlineFlag();
		}

		protected bool IsUnderlineSet
		{
			get { return (supportedStatesSet & SupportedStates.Underline) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.Underline;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.Underline);
				}
			}
		}

		internal bool? GetStrikeOutIfSet()
		{
			if (!IsStrikeOutSet)
			{
				return null;
			}

			return GetStrikeOutFlag();
		}

		protected bool IsStrikeOutSet
		{
			get { return (supportedStatesSet & SupportedStates.StrikeOut) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.StrikeOut;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.StrikeOut);
				}
			}
		}

		internal float? GetCharacterSpacingIfSet()
		{
			if (!IsCharacterSpacingSet)
			{
				return null;
			}

			return GetCharacterSpacingValue();
		}

		protected bool IsCharacterSpacingSet
		{
			get { return (supportedStatesSet & SupportedStates.CharacterSpacing) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.CharacterSpacing;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.CharacterSpacing);
				}
			}
		}

		internal float? GetLineSpacingIfSet()
		{
			if (!IsLineSpacingSet)
			{
				return null;
			}

			return GetLineSpacingValue();
		}

		protected bool IsLineSpacingSet
		{
			get { return (supportedStatesSet & SupportedStates.LineSpacing) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.LineSpacing;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.LineSpacing);
				}
			}
		}

		/// <summary>
		/// Unlike the other IfSet accessors, this one goes through GetFontOrDefault, so it can also
		/// trigger the one-time default font lookup.
		/// </summary>
		internal Font GetFontIfSet()
		{
			if (!IsFontSet)
			{
				return null;
			}

			return GetFontOrDefault();
		}

		protected bool IsFontSet
		{
			get { return (supportedStatesSet & SupportedStates.Font) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.Font;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.Font);
				}
			}
		}

		/// <summary>
		/// Returns the raw field rather than the ForegroundColor property, so a bound state does
		/// not re-read the content color here.
		/// </summary>
		internal Color GetForegroundColorIfSet()
		{
			if (!IsForegroundColorSet)
			{
				return null;
			}

			return foregroundColor;
		}

		protected bool IsForegroundColorSet
		{
			get { return (supportedStatesSet & SupportedStates.ForegroundColor) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.ForegroundColor;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.ForegroundColor);
				}
			}
		}

		internal Color GetStrokingColorIfSet()
		{
			if (!IsStrokingColorSet)
			{
				return null;
			}

			return strokingColor;
		}

		protected bool IsStrokingColorSet
		{
			get { return (supportedStatesSet & SupportedStates.StrokingColor) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.StrokingColor;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.StrokingColor);
				}
			}
		}


		internal float? GetHorizontalScalingIfSet()
		{
			if (!IsHorizontalScalingSet)
			{
				return null;
			}

			return horizontalScaling;
		}

		protected bool IsHorizontalScalingSet
		{
			get { return (supportedStatesSet & SupportedStates.HorizontalScaling) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.HorizontalScaling;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.HorizontalScaling);
				}
			}
		}

		internal Matrix GetTextMatrixIfSet()
		{
			if (!IsTextMatrixSet)
			{
				return null;
			}

			return GetTextMatrix();
		}

		protected bool IsTextMatrixSet
		{
			get { return (supportedStatesSet & SupportedStates.TextMatrix) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.TextMatrix;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.TextMatrix);
				}
			}
		}

		internal float? GetWordSpacingIfSet()
		{
			if (!IsWordSpacingSet)
			{
				return null;
			}

			return GetWordSpacingValue();
		}

		protected bool IsWordSpacingSet
		{
			get { return (supportedStatesSet & SupportedStates.WordSpacing) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.WordSpacing;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.WordSpacing);
				}
			}
		}

		internal FontStyles? GetFontStyleIfSet()
		{
			if (!IsFontStyleSet)
			{
				return null;
			}

			return GetFontStyleValue();
		}

		protected bool IsFontStyleSet
		{
			get { return (supportedStatesSet & SupportedStates.FontStyle) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.FontStyle;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.FontStyle);
				}
			}
		}

		internal float? GetFontSizeIfSet()
		{
			if (!IsFontSizeSet)
			{
				return null;
			}

			return GetFontSizeValue();
		}

		protected bool IsFontSizeSet
		{
			get { return (supportedStatesSet & SupportedStates.FontSize) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.FontSize;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.FontSize);
				}
			}
		}

		internal HorizontalAlignment? GetHorizontalAlignmentIfSet()
		{
			if (!IsHorizontalAlignmentSet)
			{
				return null;
			}

			return horizontalAlignment;
		}

		protected bool IsHorizontalAlignmentSet
		{
			get { return (supportedStatesSet & SupportedStates.HorizontalAlignment) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.HorizontalAlignment;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.HorizontalAlignment);
				}
			}
		}

		internal VerticalAlignment? GetVerticalAlignmentIfSet()
		{
			if (!IsVerticalAlignmentSet)
			{
				return null;
			}

			return verticalAlignment;
		}

		protected bool IsVerticalAlignmentSet
		{
			get { return (supportedStatesSet & SupportedStates.VerticalAlignment) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.VerticalAlignment;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.VerticalAlignment);
				}
			}
		}

		/// <summary>
		/// One bit covers both Subscript and Superscript; BindToContext copies the element's
		/// sub/superscript values only while this bit is clear.
		/// </summary>
		protected bool IsSubSuperscriptSet
		{
			get { return (supportedStatesSet & SupportedStates.SubSuperscript) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.SubSuperscript;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.SubSuperscript);
				}
			}
		}

		internal TextRenderingMode? GetRenderingModeIfSet()
		{
			if (!IsRenderingModeSet)
			{
				return null;
			}

			return GetRenderingModeValue();
		}

		protected bool IsRenderingModeSet
		{
			get { return (supportedStatesSet & SupportedStates.RenderingMode) != 0; }
			set
			{
				if (value)
				{
					supportedStatesSet |= SupportedStates.RenderingMode;
				}
				else
				{
					supportedStatesSet &= ~(SupportedStates.RenderingMode);
				}
			}
		}

		internal bool? GetInvisibilityIfSet()
		{
			if (!IsInvisibilitySet)
			{
				return null;
			}

			return GetInvisibleFlag();
		}

		/// <summary>
		/// Stored in its own bool rather than a SupportedStates bit.
		/// </summary>
		protected bool IsInvisibilitySet
		{
			get { return invisibilitySet; }
			set { invisibilitySet = value; }
		}

		internal TextState.TextStateSource GetSourceKind()
		{
			return sourceKind;
		}

		internal void SetSourceKind(TextState.TextStateSource value)
		{
			sourceKind = value;
		}

		/// <summary>
		/// Switches to Content mode first, then captures the element, its operator state, iterator
		/// state and graphics holder; MergeWithDefaults needs all of these, since it uses
		/// textIteratorState and commands.
		/// </summary>
		internal void BindToContext(TextElement2 value)
		{
			SetSourceKind(TextState.TextStateSource.Content);
			commands = value;
			state = value.dlit();
			textIteratorState = value.dlgm;
			// An explicit sub/superscript choice survives binding; otherwise the element's values
			// are taken.
			if (!IsSubSuperscriptSet)
			{
				superscript = value.dlhs;
				subscript = value.dlht;
			}

			textGraphics = value.dlmw();
			MergeWithDefaults(this, value.dlit());
		}

		/// <summary>
		/// Returns to standalone mode and drops the context links; the field values stay, so the
		/// state keeps its last known formatting.
		/// </summary>
		internal void Unbind()
		{
			SetSourceKind(TextState.TextStateSource.Standalone);
			commands = null;
			state = null;
			textIteratorState = null;
			textGraphics = null;
		}

		/// <summary>
		/// Hands the graphics holder, which the FontSize setter changes, back to the command
		/// element.
		/// </summary>
		void ApplyTextGraphics()
		{
			commands.dlmv(textGraphics);
		}

		/// <summary>
		/// For each property a value set on textState wins; otherwise the content default is stored
		/// raw and marked as set, so afterwards nearly every property counts as explicit.
		/// BindToContext calls this with this instance as textState after the source kind became
		/// Content, so the property setters on the explicit branches also write to the bound
		/// content.
		/// </summary>
		void MergeWithDefaults(TextState textState, TextOperatorState defaultTextStates)
		{
			// The two iterator calls bracket the merge; the finally block makes the closing call
			// run even if a step throws.
			textIteratorState.hbwk();
			try
			{
				if (textState.IsFontSet)
				{
					// An explicitly set but null font falls back to the stamp default before it is
					// assigned.
					if (textState.GetFontOrDefault() == null)
					{
						textState.SetFontValue(TextStamp.hkqr());
					}

					Font = textState.GetFontOrDefault();
				}
				else
				{
					// With no explicit font, wraps the operator-state font when there is one,
					// otherwise uses the stamp default.
					SetFontValue((defaultTextStates.dtfk() != null)
						? new Font((INodeContainer) commands.dlgn.__nfdba9b1932336ea9e0d8addd(), defaultTextStates.dtfk())
						: TextStamp.hkqr());
					IsFontSet = true;
				}

				if (textState.IsFontSizeSet)
				{
					FontSize = textState.GetFontSizeValue();
				}
				else
				{
					// A size within 0.000001 of zero counts as missing and is replaced by
					// TextStamp.hkqm; for example 12 is kept, while 0 is replaced.
					SetFontSizeValue((Math.Abs(defaultTextStates.dtfm()) > 0.000001) ? defaultTextStates.dtfm() : TextStamp.hkqm);
					IsFontSizeSet = true;
				}

				if (textState.IsCharacterSpacingSet)
				{
					CharacterSpacing = textState.GetCharacterSpacingValue();
				}
				else
				{
					SetCharacterSpacingValue(defaultTextStates.dtey());
					IsCharacterSpacingSet = true;
				}

				if (textState.IsForegroundColorSet)
				{
					ForegroundColor = textState.foregroundColor;
				}
				else
				{
					foregroundColor = ColorFromColorSpace(defaultTextStates.dtfq());
					IsForegroundColorSet = true;
				}

				if (textState.IsStrokingColorSet)
				{
					StrokingColor = textState.strokingColor;
				}
				else
				{
					strokingColor = ColorFromColorSpace(defaultTextStates.dtfs());
					IsStrokingColorSet = true;
				}

				// Line spacing has no content default, so it changes only when explicit; the same
				// holds for style, background, underline and strike-out below.
				if (textState.IsLineSpacingSet)
				{
					LineSpacing = textState.GetLineSpacingValue();
				}

				if (textState.IsHorizontalScalingSet)
				{
					HorizontalScaling = textState.horizontalScaling;
				}
				else
				{
					horizontalScaling = defaultTextStates.dtfw();
					IsHorizontalScalingSet = true;
				}

				if (textState.IsTextMatrixSet)
				{
					SetTextMatrixValue(textState.GetTextMatrix());
				}
				else
				{
					SetTextMatrix(new Matrix(defaultTextStates.dtfy().gqvl()));
					IsTextMatrixSet = true;
				}

				if (textState.IsWordSpacingSet)
				{
					WordSpacing = textState.GetWordSpacingValue();
				}
				else
				{
					SetWordSpacingValue(defaultTextStates.dtgg());
					IsWordSpacingSet = true;
				}

				if (textState.IsFontStyleSet)
				{
					FontStyle = textState.GetFontStyleValue();
				}

				if (textState.IsBackgroundColorSet)
				{
					BackgroundColor = textState.GetBackgroundFill();
				}

				if (textState.IsUnderlineSet)
				{
					Underline = textState.GetUnderlineFlag();
				}

				if (textState.IsStrikeOutSet)
				{
					StrikeOut = textState.GetStrikeOutFlag();
				}

				if (textState.IsInvisibilitySet)
				{
					Invisible = textState.GetInvisibleFlag();
				}
				else
				{
					// Without an explicit setting, an operator value of 3 makes the text invisible
					// and marks both invisibility and rendering mode as set.
					SetInvisibleFlag(defaultTextStates.dtfa() == 3);
					if (GetInvisibleFlag())
					{
						IsInvisibilitySet = true;
						IsRenderingModeSet = true;
						SetRenderingModeValue((TextRenderingMode) defaultTextStates.dtfa());
					}
				}

				if (textState.IsRenderingModeSet)
				{
					RenderingMode = textState.GetRenderingModeValue();
				}
				else
				{
					// The content rendering mode is always stored but counts as explicit only when
					// it differs from FillText; an Invisible mode also marks invisibility as set.
					SetRenderingModeValue((TextRenderingMode) defaultTextStates.dtfa());
					if (GetRenderingModeValue() != TextRenderingMode.FillText)
					{
						IsRenderingModeSet = true;
						if (GetRenderingModeValue() == TextRenderingMode.Invisible)
						{
							IsInvisibilitySet = true;
						}
					}
				}

				if (textState.IsSubSuperscriptSet)
				{
					widthScaleFactorFlag = textState.widthScaleFactorFlag;
					Superscript = textState.Superscript;
					Subscript = textState.Subscript;
				}

				// Copies the width map into a new dictionary, so later edits to one state's map do
				// not reach the other's.
				if (textState.HasWidthAdjustments() && textState.GetWidthAdjustmentMap() != null)
				{
					SetHasWidthAdjustments(true);
					SetWidthAdjustmentMap(
						new System.Collections.Generic.Dictionary<int, double>(textState.GetWidthAdjustmentMap()));
				}
			}
			finally
			{
				textIteratorState.hbwl();
			}
		}

		/// <summary>
		///     Apply visual states of the other textState to the current instance.
		/// </summary>
		/// <param name="textState">Template.</param>
		public virtual void ApplyChangesFrom(TextState textState)
		{
			// Three paths. A bound state copies the template wholesale through
			// ApplyEditableStateFrom and returns. A TextFragmentState template with segments falls
			// back to a segment's state for each property it leaves unset. Any other template
			// copies only its explicitly set properties. Width adjustments are merged at the end
			// of the last two paths.
			TextFragmentState modelsState = null;

			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				ApplyEditableStateFrom(textState);
				return;
			}

			// The assignment inside the condition both casts and tests; a fragment with no
			// segments takes the plain copy path.
			if ((modelsState = textState as TextFragmentState) != null && modelsState.GetFragment().Segments.Count > 0)
			{
				var textSegment = modelsState.GetFragment().Segments[1].TextState;

				// For each property the template's explicit value wins over the segment's; if
				// neither set it, this state's current value stays.
				if (textState.IsFontSet)
				{
					Font = textState.GetFontOrDefault();
				}
				else if (textSegment.IsFontSet)
				{
					Font = textSegment.GetFontOrDefault();
				}

				if (textState.IsFontSizeSet)
				{
					FontSize = textState.GetFontSizeValue();
				}
				else if (textSegment.IsFontSizeSet)
				{
					FontSize = textSegment.FontSize;
				}

				if (textState.IsCharacterSpacingSet)
				{
					CharacterSpacing = textState.GetCharacterSpacingValue();
				}
				else if (textSegment.IsCharacterSpacingSet)
				{
					CharacterSpacing = textSegment.CharacterSpacing;
				}

				if (textState.IsForegroundColorSet)
				{
					ForegroundColor = textState.foregroundColor;
				}
				else if (textSegment.IsForegroundColorSet)
				{
					ForegroundColor = textSegment.ForegroundColor;
				}

				if (textState.IsStrokingColorSet)
				{
					StrokingColor = textState.strokingColor;
				}
				else if (textSegment.IsStrokingColorSet)
				{
					StrokingColor = textSegment.StrokingColor;
				}

				if (textState.IsLineSpacingSet)
				{
					LineSpacing = textState.GetLineSpacingValue();
				}
				else if (textSegment.IsLineSpacingSet)
				{
					LineSpacing = textSegment.LineSpacing;
				}

				if (textState.IsHorizontalScalingSet)
				{
					HorizontalScaling = textState.horizontalScaling;
				}
				else if (textSegment.IsHorizontalScalingSet)
				{
					HorizontalScaling = textSegment.HorizontalScaling;
				}

				if (textState.IsTextMatrixSet)
				{
					SetTextMatrixValue(textState.GetTextMatrix());
				}
				else if (textSegment.IsTextMatrixSet)
				{
					SetTextMatrixValue(textSegment.GetTextMatrixValue());
				}

				if (textState.IsWordSpacingSet)
				{
					WordSpacing = textState.GetWordSpacingValue();
				}
				else if (textSegment.IsWordSpacingSet)
				{
					WordSpacing = textSegment.WordSpacing;
				}

				if (textState.IsFontStyleSet)
				{
					FontStyle = textState.GetFontStyleValue();
				}
				else if (textSegment.IsFontStyleSet)
				{
					FontStyle = textSegment.GetFontStyleValue();
				}

				if (textState.IsBackgroundColorSet)
				{
					BackgroundColor = textState.GetBackgroundFill();
				}
				else if (textSegment.IsBackgroundColorSet)
				{
					BackgroundColor = textSegment.GetBackgroundFill();
				}

				if (textState.IsUnderlineSet)
				{
					Underline = textState.GetUnderlineFlag();
				}
				else if (textSegment.IsUnderlineSet)
				{
					Underline = textSegment.Underline;
				}

				if (textState.IsStrikeOutSet)
				{
					StrikeOut = textState.GetStrikeOutFlag();
				}
				else if (textSegment.IsStrikeOutSet)
				{
					StrikeOut = textSegment.StrikeOut;
				}

				if (textState.IsInvisibilitySet)
				{
					Invisible = textState.GetInvisibleFlag();
				}
				else if (textSegment.IsInvisibilitySet)
				{
					Invisible = textSegment.Invisible;
				}

				if (textState.IsRenderingModeSet)
				{
					RenderingMode = textState.GetRenderingModeValue();
				}
				else if (textSegment.IsRenderingModeSet)
				{
					RenderingMode = textSegment.RenderingMode;
				}

				if (textState.IsHorizontalAlignmentSet)
				{
					HorizontalAlignment = textState.horizontalAlignment;
				}
				else if (textSegment.IsHorizontalAlignmentSet)
				{
					HorizontalAlignment = textSegment.horizontalAlignment;
				}

				if (textState.IsVerticalAlignmentSet)
				{
					SetVerticalAlignmentValue(textState.verticalAlignment);
				}
				else if (textSegment.IsVerticalAlignmentSet)
				{
					SetVerticalAlignmentValue(textSegment.verticalAlignment);
				}
			}
			else
			{
				// Plain path: only the template's explicit properties overwrite this state, and
				// properties it left unset keep their current values.
				if (textState.IsFontSet)
				{
					Font = textState.GetFontOrDefault();
				}

				if (textState.IsFontSizeSet)
				{
					FontSize = textState.GetFontSizeValue();
				}

				if (textState.IsCharacterSpacingSet)
				{
					CharacterSpacing = textState.GetCharacterSpacingValue();
				}

				if (textState.IsForegroundColorSet)
				{
					ForegroundColor = textState.foregroundColor;
				}

				if (textState.IsStrokingColorSet)
				{
					StrokingColor = textState.strokingColor;
				}

				if (textState.IsLineSpacingSet)
				{
					LineSpacing = textState.GetLineSpacingValue();
				}

				if (textState.IsHorizontalScalingSet)
				{
					HorizontalScaling = textState.horizontalScaling;
				}

				if (textState.IsTextMatrixSet)
				{
					SetTextMatrixValue(textState.GetTextMatrix());
				}

				if (textState.IsWordSpacingSet)
				{
					WordSpacing = textState.GetWordSpacingValue();
				}

				if (textState.IsFontStyleSet)
				{
					FontStyle = textState.GetFontStyleValue();
				}

				if (textState.IsBackgroundColorSet)
				{
					BackgroundColor = textState.GetBackgroundFill();
				}

				if (textState.IsUnderlineSet)
				{
					Underline = textState.GetUnderlineFlag();
				}

				if (textState.IsStrikeOutSet)
				{
					StrikeOut = textState.GetStrikeOutFlag();
				}

				if (textState.IsInvisibilitySet)
				{
					Invisible = textState.GetInvisibleFlag();
				}

				if (textState.IsRenderingModeSet)
				{
					RenderingMode = textState.GetRenderingModeValue();
				}

				if (textState.IsHorizontalAlignmentSet)
				{
					HorizontalAlignment = textState.horizontalAlignment;
				}

				if (textState.IsVerticalAlignmentSet)
				{
					SetVerticalAlignmentValue(textState.verticalAlignment);
				}

				// The baseline shift is taken only when this state's shift is effectively zero
				// (below 0.001) and the template's is not; for example 0 here and 2.5 there gives
				// 2.5, while an existing 1.0 is kept.
				if (Math.Abs(GetBaselineShift()) < 0.001 && Math.Abs(textState.GetBaselineShift()) > 0.001)
				{
					SetBaselineShift(textState.GetBaselineShift());
				}

				// The tab stop offset uses a 0.1 threshold and brings the tab leader along, so
				// offset and leader always come from the same state.
				if (Math.Abs(GetTabStopOffset()) < 0.1 && Math.Abs(textState.GetTabStopOffset()) > 0.1)
				{
					SetTabStopOffset(textState.GetTabStopOffset());
					SetTabLeader(textState.GetTabLeader());
				}

				if (textState.IsSubSuperscriptSet)
				{
					widthScaleFactorFlag = textState.widthScaleFactorFlag;
					Superscript = textState.Superscript;
					Subscript = textState.Subscript;
				}
			}

			if (textState.HasWidthAdjustments() && textState.GetWidthAdjustmentMap() != null)
			{
				SetHasWidthAdjustments(true);
				SetWidthAdjustmentMap(
					new System.Collections.Generic.Dictionary<int, double>(textState.GetWidthAdjustmentMap()));
			}
		}

		/// <summary>
		/// Font, size, character spacing, foreground color, scaling, matrix and word spacing are
		/// assigned unconditionally through the properties, so each is written into the bound
		/// content even when the template never set it; the remaining properties follow only if the
		/// template set them.
		/// </summary>
		void ApplyEditableStateFrom(TextState customState)
		{
			this.Font = customState.Font;
			FontSize = customState.FontSize;
			CharacterSpacing = customState.CharacterSpacing;
			ForegroundColor = customState.ForegroundColor;
			HorizontalScaling = customState.horizontalScaling;
			SetTextMatrixValue(customState.GetTextMatrixValue());
			WordSpacing = customState.WordSpacing;

			if (customState.IsFontStyleSet)
			{
				FontStyle = customState.GetFontStyleValue();
			}

			if (customState.IsBackgroundColorSet)
			{
				BackgroundColor = customState.GetBackgroundFill();
			}

			if (customState.IsUnderlineSet)
			{
				Underline = customState.GetUnderlineFlag();
			}

			if (customState.IsStrikeOutSet)
			{
				StrikeOut = customState.GetStrikeOutFlag();
			}

			if (customState.IsInvisibilitySet)
			{
				Invisible = customState.GetInvisibleFlag();
			}

			if (customState.IsRenderingModeSet)
			{
				RenderingMode = customState.GetRenderingModeValue();
			}

			if (customState.IsSubSuperscriptSet)
			{
				widthScaleFactorFlag = customState.widthScaleFactorFlag;
				Superscript = customState.Superscript;
				Subscript = customState.Subscript;
			}

			if (customState.HasWidthAdjustments() && customState.GetWidthAdjustmentMap() != null)
			{
				SetHasWidthAdjustments(true);
				SetWidthAdjustmentMap(
					new System.Collections.Generic.Dictionary<int, double>(customState.GetWidthAdjustmentMap()));
			}
		}

		/// <summary>
		/// Re-assigns background, underline and strike-out to themselves so that their setters run
		/// again, which in Content mode writes the decoration back to the content after a size,
		/// scaling or font change; unset decorations are left alone.
		/// </summary>
		void RefreshDecorations()
		{
			if (IsBackgroundColorSet)
			{
				BackgroundColor = GetBackgroundFill();
			}

			if (IsUnderlineSet)
			{
				Underline = GetUnderlineFlag();
			}

			if (IsStrikeOutSet)
			{
				StrikeOut = GetStrikeOutFlag();
			}
		}

		/// <summary>
		/// Maps an RGB, CMYK or gray color-space value to a Color; any other kind, including null,
		/// yields black.
		/// </summary>
		static Color ColorFromColorSpace(IAnnotationCollection2 colorInfo)
		{
			if (colorInfo is RgbColor2)
			{
				return FromRgb((RgbColor2) colorInfo);
			}
			else if (colorInfo is CmykColor2)
			{
				return FromCmyk((CmykColor2) colorInfo);
			}
			else if (colorInfo is GrayColor)
			{
				return FromGray((GrayColor) colorInfo);
			}

			return Color.FromRgb(System.Drawing.Color.Black);
		}

		/// <summary>
		/// Pattern colors are resolved by the command element against the given rectangle; other
		/// colors are converted by component count through FromColorSpace.
		/// </summary>
		internal IAnnotationCollection2 ToColorSpace(Color color, Rectangle rectangle)
		{
			IAnnotationCollection2 graphInfo;
			if (color.PatternColorSpace != null)
			{
				graphInfo = commands.dllh(color.PatternColorSpace, rectangle);
			}
			else
			{
				graphInfo = FromColorSpace(state.dtfq(), color);
			}

			return graphInfo;
		}

		internal static IAnnotationCollection2 FromColorSpace(IAnnotationCollection2 defaultColor, Color custom)
		{
			Color color = custom;

			return ToColorValue(color);
		}

		/// <summary>
		/// Chooses the color-space type by component count: 1 gives gray, 3 gives RGB, 4 gives
		/// CMYK, and any other count gives RGB black.
		/// </summary>
		internal static IAnnotationCollection2 ToColorValue(Color custom)
		{
			Color color = custom;
			if (color.Data.Length == 1)
			{
				return ToGray(color);
			}
			else if (color.Data.Length == 3)
			{
				return ToRgb(custom);
			}
			else if (custom.Data.Length == 4)
			{
				return ToCmyk(custom);
			}

			return new RgbColor2(0, 0, 0);
		}

		internal static RgbColor2 ToRgb(Color custom)
		{
			Color rgb = custom.hdfn();
			return new RgbColor2(rgb.Data[0], rgb.Data[1], rgb.Data[2]);
		}

		internal static Color FromRgb(RgbColor2 value)
		{
			RgbColor2 rgb = value;
			double r = rgb.agjs();
			double g = value.agju();
			double b = value.agjw();
			Color result = Color.FromRgb(r, g, b);
			return result;
		}

		internal static GrayColor ToGray(Color custom)
		{
			Color gray = custom;
			return new GrayColor(gray.hdfo().Data[0]);
		}

		internal static Color FromGray(GrayColor value)
		{
			return Color.FromGray(value.bjmw());
		}

		internal static CmykColor2 ToCmyk(Color custom)
		{
			Color cmyk = custom.hdfp();
			return new CmykColor2(cmyk.Data[0], cmyk.Data[1], cmyk.Data[2], cmyk.Data[3]);
		}

		internal static Color FromCmyk(CmykColor2 value)
		{
			CmykColor2 cmyk = value;
			double cyan = cmyk.gocy();
			double magenta = value.goda();
			double yellow = value.godc();
			double black = value.gode();

			Color result = Color.FromCmyk(cyan, magenta, yellow, black);
			return result;
		}

		/// <summary>
		/// Virtual read counterpart of SetTextMatrixValue; ApplyChangesFrom and
		/// ApplyEditableStateFrom use it to read a template's matrix.
		/// </summary>
		internal virtual Matrix GetTextMatrixValue()
		{
			return GetTextMatrix();
		}

		/// <summary>
		/// Marks the matrix as set and stores it; in Content mode it flushes the segment's edits
		/// and passes the six components A to F to the command element, storing the matrix again
		/// when that call returns true.
		/// </summary>
		internal virtual void SetTextMatrixValue(Matrix value)
		{
			IsTextMatrixSet = true;
			SetTextMatrix(value);
			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				segment.FlushEdits();
				if (commands.dljt(new double[]
				    {
					    value.A,
					    value.B,
					    value.C,
					    value.D,
					    value.E,
					    value.F
				    }))
				{
					SetTextMatrix(value);
				}
			}
		}

		/// <summary>
		///     Extra space between glyghs. A.k.a KERNING.
		/// </summary>
		public virtual float CharacterSpacing
		{
			get { return GetCharacterSpacingValue(); }
			// Bound states flush the segment, store the value again and push it to the line; both
			// modes clear the width cache, because MeasureStringCore adds spacing once per
			// character.
			set
			{
				IsCharacterSpacingSet = true;
				SetCharacterSpacingValue(value);
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					SetCharacterSpacingValue(value);
					segment.GetLine().dlms(value);
				}

				ClearMeasureCache();
			}
		}

		/// <summary>
		///     Extra space between lines.
		/// </summary>
		public virtual float LineSpacing
		{
			get { return lineSpacing; }
			// Only stored and marked as set; line spacing is never written to the content.
			set
			{
				IsLineSpacingSet = true;
				SetLineSpacingValue(value);
			}
		}

		/// <summary>
		///     Gets or sets HorizontalScaling.
		/// </summary>
		public virtual float HorizontalScaling
		{
			get { return horizontalScaling; }
			// Besides the write-back, refreshes decorations, clears the width cache and raises
			// layout-changed, because scaling changes measured widths; for example, 50 halves
			// every width from MeasureStringCore.
			set
			{
				IsHorizontalScalingSet = true;
				horizontalScaling = value;

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					segment.GetLine().dljq(value);
					horizontalScaling = value;
				}

				RefreshDecorations();
				ClearMeasureCache();

				if (layoutChanged != null)
				{
					layoutChanged(this, System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		///     Gets or sets value that indicates whether text is subscripted.
		/// </summary>
		public virtual bool Subscript
		{
			get { return subscript; }
			// True first clears Superscript, then shrinks FontSize by 0.583 unless it is already
			// shrunk; false restores the size when Superscript is off too. For example 12 becomes
			// 6.996 and back to 12. Switching from superscript to subscript restores 12 inside the
			// Superscript = false call and then shrinks again, so the factor is applied only once.
			// Sizes below 0.01 are left untouched.
			set
			{
				IsSubSuperscriptSet = true;
				if (value)
				{
					Superscript = false;
				}

				subscript = value;

				if (value)
				{
					if (!widthScaleFactorFlag && Math.Abs(FontSize) >= 0.01)
					{
						FontSize = (float) (FontSize * 0.583);
						widthScaleFactorFlag = true;
					}
				}

				if (!value && !Superscript && widthScaleFactorFlag && Math.Abs(FontSize) >= 0.01)
				{
					FontSize = (float) (FontSize / 0.583);
					widthScaleFactorFlag = false;
				}

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					segment.GetLine().dlne(value);
				}

				RefreshDecorations();
				ClearMeasureCache();
			}
		}

		/// <summary>
		///     Gets or sets a value that indicates whether text is superscripted.
		/// </summary>
		public virtual bool Superscript
		{
			get { return superscript; }
			// Mirror of Subscript with the roles swapped; the shared widthScaleFactorFlag keeps a
			// single shrink in effect across both properties.
			set
			{
				IsSubSuperscriptSet = true;
				if (value)
				{
					Subscript = false;
				}

				superscript = value;

				if (value)
				{
					if (!widthScaleFactorFlag && Math.Abs(FontSize) >= 0.01)
					{
						FontSize = (float) (FontSize * 0.583);
						widthScaleFactorFlag = true;
					}
				}

				if (!value && !Subscript && widthScaleFactorFlag && Math.Abs(FontSize) >= 0.01)
				{
					FontSize = (float) (FontSize / 0.583);
					widthScaleFactorFlag = false;
				}

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					segment.GetLine().dlnd(value);
				}

				RefreshDecorations();
				ClearMeasureCache();
			}
		}

		/// <summary>
		/// Empties and drops the cache; GetMeasureCache creates a fresh one on the next
		/// measurement.
		/// </summary>
		private void ClearMeasureCache()
		{
			GetMeasureCache().Clear();
			SetMeasureCache(null);
		}

		/// <summary>
		///     Extra space after every white space.
		/// </summary>
		public virtual float WordSpacing
		{
			get { return GetWordSpacingValue(); }
			// Bound states flush the segment, store the value again and push it to the line.
			set
			{
				IsWordSpacingSet = true;
				SetWordSpacingValue(value);
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					SetWordSpacingValue(value);
					segment.GetLine().dlmt(GetWordSpacingValue());
				}
			}
		}

		/// <summary>
		///     Gets or sets a value that indicates whether the text is visible.
		/// </summary>
		public virtual bool Invisible
		{
			// For a bound state with no explicit setting and a false flag, asks the line whether
			// the segment's character range is invisible and stores the answer, so the query
			// repeats only while the answer stays false.
			get
			{
				if (!GetInvisibleFlag() && !IsInvisibilitySet && GetSourceKind() == TextState.TextStateSource.Content)
				{
					SetInvisibleFlag(segment.GetLine().dlnz(segment.StartCharIndex, segment.EndCharIndex));
				}

				return GetInvisibleFlag();
			}

			// Keeps the rendering mode in step: true selects Invisible and false selects FillText,
			// and both markers are set; the line's mode is rewritten only when it differs from the
			// new one.
			set
			{
				IsInvisibilitySet = true;
				SetInvisibleFlag(value);
				IsRenderingModeSet = true;
				SetRenderingModeValue(value ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					SetInvisibleFlag(value);
					if (segment.GetLine().dlit().dtfa() != (int) GetRenderingModeValue())
					{
						segment.GetLine().dlmu(GetInvisibleFlag() ? TextRenderingMode.Invisible : TextRenderingMode.FillText);
					}
				}
			}
		}

		public virtual TextRenderingMode RenderingMode
		{
			// Bound states report the live operator value, cast to the enum, rather than the
			// stored field.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					return (TextRenderingMode) state.dtfa();
				}

				return GetRenderingModeValue();
			}
			// Any mode other than Invisible clears both the invisible flag and its set marker, so
			// setting FillText after Invisible makes the text visible again.
			set
			{
				IsRenderingModeSet = true;
				SetRenderingModeValue(value);

				if (value == TextRenderingMode.Invisible)
				{
					IsInvisibilitySet = true;
					SetInvisibleFlag(true);
				}
				else
				{
					IsInvisibilitySet = false;
					SetInvisibleFlag(false);
				}

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					SetRenderingModeValue(value);
					if (segment.GetLine().dlit().dtfa() != (int) GetRenderingModeValue())
					{
						segment.FlushEdits();
						segment.GetLine().dlmu(value);
					}
				}
			}
		}

		/// <summary>
		/// Virtual hooks around the width-adjustment fields that derived states can override.
		/// </summary>
		internal virtual bool HasWidthAdjustments()
		{
			return GetHasAdjustments();
		}

		internal virtual void SetHasWidthAdjustments(bool value)
		{
			SetHasAdjustments(value);
		}

		internal virtual System.Collections.Generic.Dictionary<int, double> GetWidthAdjustmentMap()
		{
			return GetWidthAdjustments();
		}

		/// <summary>
		/// Replacing the map sets the has-adjustments flag to whether the map is non-null and
		/// clears the width cache, so a null map switches adjustments off.
		/// </summary>
		internal virtual void SetWidthAdjustmentMap(System.Collections.Generic.Dictionary<int, double> value)
		{
			SetWidthAdjustments(value);
			SetHasAdjustments(GetWidthAdjustments() != null);
			ClearMeasureCache();
		}

		/// <summary>
		///     Gets or sets font size.
		/// </summary>
		public virtual float FontSize
		{
			// Bound states read the size from the graphics holder, not from the field.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					return textGraphics.cxuy();
				}

				return fontSize;
			}
			// Bound states flush, update the graphics holder and hand it back through
			// ApplyTextGraphics; both modes then refresh decorations, clear the width cache and
			// raise layout-changed.
			set
			{
				IsFontSizeSet = true;
				SetFontSizeValue(value);

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();

					textGraphics.cxuz(value);

					ApplyTextGraphics();
				}

				RefreshDecorations();
				ClearMeasureCache();

				if (layoutChanged != null)
				{
					layoutChanged(this, System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Bound mode transforms the points (0, scaled height) and (0, scaled width) through the
		/// operator-state matrix and returns the difference of their y results; when both checked
		/// matrix entries are within 0.001 of zero, the x results are used instead. Standalone mode
		/// subtracts the font metric's ratio-scaled value from its rate-scaled value at the current
		/// size.
		/// </summary>
		internal virtual float GetLineHeight()
		{
			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				double x = 0, x2 = 0;
				double y;

				commands.dlit().dtga().gqvj(x, commands.dlit().dtfk().GetScaledHeight(FontSize), out x, out y);
				double y2;
				commands.dlit().dtga().gqvj(x2, commands.dlit().dtfk().GetScaledWidth(FontSize), out x2, out y2);

				if (commands.dlit().dtga().gquu() > -0.001 && commands.dlit().dtga().gquu() < 0.001 &&
				    commands.dlit().dtga().gqva() > -0.001 && commands.dlit().dtga().gqva() < 0.001)
				{
					y = x;
					y2 = x2;
				}

				return (float) (-y + y2);
			}

			return (float) (-this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ScaleByRatio(FontSize) +
			       this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ScaleByRate(FontSize));
		}

		/// <summary>
		///     Gets or sets the font.
		/// </summary>
		public virtual Font Font
		{
			// In bound mode, when the font's program differs from the operator state's font, the
			// font is re-initialized from the command element first, so the returned font matches
			// the content.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					if (GetFontOrDefault().GetProgram() != state.dtfk())
					{
						GetFontOrDefault().InitializeFrom(commands.dlgn, state.dtfk());
					}
				}

				return GetFontOrDefault();
			}
			// In bound mode a font editor is chosen: an embedded program with a kerning table goes
			// through dlje, another program through dljc, and when neither gives an editor, dlje
			// is tried with the resolved source. The stored font is re-initialized when it has no
			// program or its depth differs, and the segment text is re-assigned to itself when the
			// editor's source is not the font's source.
			set
			{
				IsFontSet = true;
				SetFontValue(value);

				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					segment.FlushEdits();
					ITextRenderingState curFontEditor = null;
					if (value.GetActiveProgram() != null)
					{
						if (value.GetActiveProgram().GetKerningTable() != null && value.GetActiveProgram().IsEmbedded())
						{
							curFontEditor = commands.dlje(value.GetActiveProgram().GetKerningTable(), value.IsEmbedded,
								value.IsSubset, segment.Text, segment.GetNoCharacterBehavior(), value.GetActiveProgram(), value);
						}
						else
						{
							curFontEditor = commands.dljc(value.GetActiveProgram(), segment.Text);
						}
					}

					if (curFontEditor == null)
					{
						curFontEditor = commands.dlje(value.ResolveSource(), value.IsEmbedded, value.IsSubset, segment.Text,
							segment.GetNoCharacterBehavior(), null, value);
					}

					if (curFontEditor != null)
					{
						if (GetFontOrDefault().GetActiveProgram() == null ||
						    GetFontOrDefault().GetActiveProgram().GetDepth() != curFontEditor.GetDepth())
						{
							GetFontOrDefault().InitializeFrom(commands.dlgn, curFontEditor);
						}
					}

					if (curFontEditor != null && (object) value.ResolveSource() != curFontEditor.__nfdba9b1932336ea9e0d8addd())
					{
						segment.Text = segment.Text;
					}
				}

				// Both modes then refresh decorations, clear the width cache and raise
				// font-changed.
				RefreshDecorations();
				ClearMeasureCache();

				if (fontChanged != null)
				{
					fontChanged(this, System.EventArgs.Empty);
				}
			}
		}

		void textState_FontChanged(object sender, System.EventArgs e)
		{
			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				segment.Text = segment.Text;
			}
		}

		/// <summary>
		///     Gets or sets foreground color.
		/// </summary>
		public virtual Color ForegroundColor
		{
			// Bound states re-read the fill color from the operator state on every call. When the
			// operator value is 1 and dtfo exceeds a tenth of the operator font size, the stroking
			// color is returned instead; at size 12 the threshold is 1.2, so a dtfo of 2 picks the
			// stroking color.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					foregroundColor = ColorFromColorSpace(state.dtfq());
					if (state.dtfa() == 1)
					{
						if (state.dtfo() > state.dtfm() / 10f)
						{
							foregroundColor = StrokingColor;
						}
					}
				}

				return foregroundColor;
			}
			set { SetForegroundColor(value, null); }
		}

		/// <summary>
		///     Gets or sets stroking color.
		/// </summary>
		public virtual Color StrokingColor
		{
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					return ColorFromColorSpace(state.dtfs());
				}

				return strokingColor;
			}
			set { SetStrokingColor(value, null); }
		}

		/// <summary>
		/// Flushes the segment's edits only when the segment does not span the whole line text;
		/// with 10 characters, a segment 0..9 skips the flush and 2..5 flushes. The alpha component
		/// goes to the command element along with the color space.
		/// </summary>
		internal void SetForegroundColor(Color value, Rectangle rectangle)
		{
			IsForegroundColorSet = true;
			foregroundColor = value;

			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				if (segment.StartCharIndex != 0 || segment.EndCharIndex != commands.dliq().btip().Length - 1)
				{
					segment.FlushEdits();
				}

				commands.dllk(ToColorSpace(value, rectangle), value.A);
				foregroundColor = value;
			}
		}

		/// <summary>
		/// Same flow as SetForegroundColor, without an alpha value.
		/// </summary>
		internal void SetStrokingColor(Color value, Rectangle rectangle)
		{
			IsStrokingColorSet = true;
			strokingColor = value;

			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				if (segment.StartCharIndex != 0 || segment.EndCharIndex != commands.dliq().btip().Length - 1)
				{
					segment.FlushEdits();
				}

				commands.dllm(ToColorSpace(value, rectangle));
				strokingColor = value;
			}
		}

		/// <summary>
		///     Gets or sets a value that indicates whether text is underlined.
		/// </summary>
		public virtual bool Underline
		{
			// Explicit values win. Otherwise, a bound segment whose edit options allow reading
			// underline from the source looks for an underline among the operators around the
			// iterator position; if one is found, the flag is set to true and stays true.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					if (IsUnderlineSet)
					{
						return GetUnderlineFlag();
					}

					if (segment != null && segment.TextEditOptions != null &&
					    segment.TextEditOptions.ToAttemptGetUnderlineFromSource && commands != null)
					{
						var operators = commands.dlnr(textIteratorState.hbvw(), false);
						if (commands.dlno(operators) != null)
						{
							SetUnderlineFlag(true);
						}
					}
				}

				return GetUnderlineFlag();
			}
			// False also clears the set marker, so a removed underline counts as unset. Both
			// branches flush, apply the underline rectangle when the edit option asks for it, then
			// tell the command element to remove or add the underline.
			set
			{
				if (!value)
				{
					IsUnderlineSet = false;
					SetUnderlineFlag(value);

					if (GetSourceKind() == TextState.TextStateSource.Content)
					{
						segment.FlushEdits();
						if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
						{
							ApplyUnderline(GetUnderlineFlag());
						}

						commands.dlkn();
					}
				}
				else
				{
					IsUnderlineSet = true;
					SetUnderlineFlag(value);

					if (GetSourceKind() == TextState.TextStateSource.Content)
					{
						segment.FlushEdits();
						if (segment.TextEditOptions != null && segment.TextEditOptions.ToAttemptGetUnderlineFromSource)
						{
							ApplyUnderline(GetUnderlineFlag());
						}

						commands.dlkl(true);
					}
				}
			}
		}

		/// <summary>
		/// Returns true at once when dloh succeeds; otherwise it tries to find a rectangle, applies
		/// the underline there and returns true, or returns false when no rectangle is found.
		/// </summary>
		internal bool ApplyUnderline(bool value)
		{
			var result = commands.dloh();
			if (!result)
			{
				Rectangle rectangle;
				if (commands.dlnk(out rectangle))
				{
					commands.dlnn(rectangle, value);
					return true;
				}
			}

			return result;
		}

		/// <summary>
		///     Gets or sets a value that indicates whether text is struck out.
		/// </summary>
		public virtual bool StrikeOut
		{
			// Works like the Underline getter, but the operator search runs without checking any
			// edit option.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					if (IsStrikeOutSet)
					{
						return GetStrikeOutFlag();
					}

					if (segment != null && commands != null)
					{
						var operators = commands.dlnr(textIteratorState.hbvw(), false);
						if (commands.dlnp(operators) != null)
						{
							SetStrikeOutFlag(true);
						}
					}
				}

				return GetStrikeOutFlag();
			}
			// Mirrors the Underline setter: false clears the set marker, and after a flush the
			// command element removes or adds the strike-out.
			set
			{
				if (!value)
				{
					IsStrikeOutSet = false;
					SetStrikeOutFlag(value);
					if (GetSourceKind() == TextState.TextStateSource.Content)
					{
						segment.FlushEdits();
						commands.dlkh();
					}
				}
				else
				{
					IsStrikeOutSet = true;
					SetStrikeOutFlag(value);
					if (GetSourceKind() == TextState.TextStateSource.Content)
					{
						segment.FlushEdits();
						commands.dlkg(true);
					}
				}
			}
		}

		/// <summary>
		///     Gets or sets text background color.
		/// </summary>
		public virtual Color BackgroundColor
		{
			// Explicit values win. Otherwise, under the same edit option as Underline, a bound
			// state takes the fill color of a matching operator found around the iterator
			// position.
			get
			{
				if (GetSourceKind() == TextState.TextStateSource.Content)
				{
					if (IsBackgroundColorSet)
					{
						return GetBackgroundFill();
					}

					if (segment != null && segment.TextEditOptions != null &&
					    segment.TextEditOptions.ToAttemptGetUnderlineFromSource && commands != null)
					{
						MarkupAnnotation2 operatorSelectColor = null;
						var operators = commands.dlnr(textIteratorState.hbvw(), false);
						operatorSelectColor = commands.dlnq(operators);

						if (operatorSelectColor != null)
						{
							SetBackgroundFill(ColorFromColorSpace(operatorSelectColor.epvj().cznh().dtfq()));
						}
					}
				}

				return GetBackgroundFill();
			}
			// Color.Empty clears the background and its set marker, and any other color is marked
			// as set. In bound mode the flush rule matches SetForegroundColor, and the command
			// element then removes or adds the background.
			set
			{
				if (value == Color.Empty)
				{
					IsBackgroundColorSet = false;
					SetBackgroundFill(value);

					if (GetSourceKind() != TextState.TextStateSource.Content)
					{
						return;
					}

					if (segment.StartCharIndex != 0 || segment.EndCharIndex != commands.dliq().btip().Length - 1)
					{
						segment.FlushEdits();
					}

					commands.dlkx();
				}
				else
				{
					IsBackgroundColorSet = true;
					SetBackgroundFill(value);

					if (GetSourceKind() != TextState.TextStateSource.Content)
					{
						return;
					}

					if (segment.StartCharIndex != 0 || segment.EndCharIndex != commands.dliq().btip().Length - 1)
					{
						segment.FlushEdits();
					}

					commands.dlky(ToColorValue(value), true);
				}
			}
		}

		static void AddStyle(FontStyles flag, ref FontStyles style)
		{
			style = style | flag;
		}

		/// <summary>
		///     Gets or sets a character style, such as bold or italic.
		/// </summary>
		public virtual FontStyles FontStyle
		{
			// An explicit style is returned as stored. Otherwise the style is inferred in order:
			// stored Bold or Italic bits, then font flags, a glyph test on the character map and
			// name keywords, with an unset font giving Regular. A FontNotFoundException at any
			// step yields Regular.
			get
			{
				if (IsFontStyleSet)
				{
					return GetFontStyleValue();
				}

				try
				{
					if ((GetFontStyleValue() & FontStyles.Bold) != 0 || (GetFontStyleValue() & FontStyles.Italic) != 0)
					{
						return GetFontStyleValue();
					}

					FontStyles style = FontStyles.Regular;

					if (!IsFontSet)
					{
						return style;
					}

					if (this.Font.ResolveSource() != null)
					{
						if ((this.Font.ResolveSource().__n751b72591fc8c3ca88f4079f() & ColumnFlags.Bold) != 0)
						{
							AddStyle(FontStyles.Bold, ref style);
						}

						if ((this.Font.ResolveSource().__n751b72591fc8c3ca88f4079f() & ColumnFlags.Italic) != 0)
						{
							AddStyle(FontStyles.Italic, ref style);
						}
					}

					FontDictionary fontEditor;

					// The glyph test runs only when nothing has matched so far: an "m" entry whose
					// nested value is below -1 adds Italic.
					if (style == FontStyles.Regular && this.Font.GetActiveProgram() != null)
					{
						fontEditor = this.Font.GetActiveProgram().GetCharacterMap() as FontDictionary;
						if (fontEditor != null && fontEditor.dhfk().__n17a0c132b630464f00e94bed("m") &&
						    fontEditor.dhfk()["m"].__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4() < -1)
						{
							AddStyle(FontStyles.Italic, ref style);
						}
					}

					// Name matching is case-sensitive, so a lower-case "bold" in the name adds
					// nothing.
					var name = this.Font.FontName;
					if (name.Contains("Bold") || name.Contains("Black"))
					{
						AddStyle(FontStyles.Bold, ref style);
					}

					if (name.Contains("Oblique") || name.Contains("Italic") || name.Contains("Incline") ||
					    name.Contains("Inclined"))
					{
						AddStyle(FontStyles.Italic, ref style);
					}

					if (style != FontStyles.Regular)
					{
						return style;
					}

					// The FillThenStrokeText mode counts as synthetic bold, and the page is told
					// the font was not recognised.
					if (IsRenderingModeSet && RenderingMode == TextRenderingMode.FillThenStrokeText)
					{
						AddStyle(FontStyles.Bold, ref style);
						if (segment != null && segment.GetLine() != null)
						{
							var page = segment.GetLine().dlit().dtgs() as Page;
							if (page != null)
							{
								var message = String.Format("Unknown font in text fragment, text = {0}, position = {1}",
									segment.Text, segment.Position);

								page.higj(message);
							}
						}
					}

					return style;
				}
				catch (DraneZo.Text.FontNotFoundException)
				{
					return FontStyles.Regular;
				}
			}
			// Marks the style as set; when a font is set, looks up the same family in the new
			// style and keeps the embedding flag. In bound mode it then asks the command element
			// for bold and/or italic only where the resulting font's flags lack them. Exceptions
			// in this block are swallowed, so the style value stays recorded even if the lookup or
			// write-back fails.
			set
			{
				IsFontStyleSet = true;
				SetFontStyleValue(value);

				try
				{
					if (!IsFontSet)
					{
						return;
					}

					Font font = null;
					try
					{
						font = FontRepository.FindFont(FontNameNormalizer.fytr(this.Font.FontName), value);
						if (font != null)
						{
							font.IsEmbedded = this.Font.IsEmbedded;
							this.Font = font;
							SetFontStyleValue(value);
						}
					}
					catch (PdfException)
					{
					}

					if (GetSourceKind() != TextState.TextStateSource.Content)
					{
						return;
					}

					bool needItalic = false, needBold = false;
					// For example, a Bold request on a font whose flags already include Bold sets
					// neither flag, and nothing is written.
					if (((value & FontStyles.Bold) != 0) && (this.Font.ResolveSource().__n751b72591fc8c3ca88f4079f() & ColumnFlags.Bold) == 0)
					{
						needBold = true;
					}

					if ((value & FontStyles.Italic) != 0 && (this.Font.ResolveSource().__n751b72591fc8c3ca88f4079f() & ColumnFlags.Italic) == 0)
					{
						needItalic = true;
					}

					if (needBold && needItalic)
					{
						segment.FlushEdits();
						commands.dlmn(FontStyles.Bold | FontStyles.Italic);
					}
					else if (needBold)
					{
						segment.FlushEdits();
						commands.dlmn(FontStyles.Bold);
					}
					else if (needItalic)
					{
						segment.FlushEdits();
						commands.dlmn(FontStyles.Italic);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		///     Gets or sets a value indicating horizontal alignment of the text const.
		///     <seealso cref="DraneZo.HorizontalAlignment" />
		/// </summary>
		public virtual HorizontalAlignment HorizontalAlignment
		{
			// Only stored and marked as set; alignment is never written to the content.
			get { return horizontalAlignment; }
			set
			{
				IsHorizontalAlignmentSet = true;
				horizontalAlignment = value;
			}
		}

		public virtual CoordinateOrigin CoordinateOrigin
		{
			get { return coordinateOrigin; }
			set { coordinateOrigin = value; }
		}

		/// <summary>
		///     Gets a value indicating vertical alignment of the text.
		///     <seealso cref="DraneZo.VerticalAlignment" />
		/// </summary>
		internal virtual VerticalAlignment GetVerticalAlignmentValue()
		{
			return verticalAlignment;
		}

		internal virtual void SetVerticalAlignmentValue(VerticalAlignment value)
		{
			IsVerticalAlignmentSet = true;
			verticalAlignment = value;
		}

		/// <summary>
		/// Raw accessors that bypass both the set markers and the content write-back.
		/// </summary>
		internal Color GetForegroundRaw()
		{
			return foregroundColor;
		}

		internal void SetForegroundRaw(Color value)
		{
			foregroundColor = value;
		}

		internal Color GetStrokingRaw()
		{
			return strokingColor;
		}

		internal void SetStrokingRaw(Color value)
		{
			strokingColor = value;
		}

		internal float GetHorizontalScalingRaw()
		{
			return horizontalScaling;
		}

		internal void SetHorizontalScalingRaw(float value)
		{
			horizontalScaling = value;
		}

		internal double GetBaselineShift()
		{
			return baselineShift;
		}

		internal void SetBaselineShift(double value)
		{
			baselineShift = value;
		}

		internal double GetTabStopOffset()
		{
			return tabStopOffset;
		}

		internal void SetTabStopOffset(double value)
		{
			tabStopOffset = value;
		}

		internal TabLeaderType GetTabLeader()
		{
			return tabLeader;
		}

		internal void SetTabLeader(TabLeaderType value)
		{
			tabLeader = value;
		}

		/// <summary>
		/// Exposes the set-flag bits as an int for saving and restoring; invisibility is not part
		/// of it.
		/// </summary>
		internal int GetPropertySetFlags()
		{
			return (int) supportedStatesSet;
		}

		internal void SetPropertySetFlags(int value)
		{
			supportedStatesSet = (SupportedStates) value;
		}

		/// <summary>
		/// Returns a cached width when present. Otherwise it measures the raw length, adds
		/// CharacterSpacing per character, scales by HorizontalScaling / 100, adds width
		/// adjustments and caches the result. For example, "hello" with raw length 500 and spacing
		/// 1 gives 505, and 404 at 80 percent scaling; a map {2: 3.0, 9: 1.0} adds only 3.0, since
		/// only key 2 is below length 5, giving 407.
		/// </summary>
		double MeasureStringCore(string str, bool cached)
		{
			double value;
			if (GetMeasureCache().TryGetValue(str, out value))
			{
				return value;
			}

			double length, length2;

			// Bound states measure with the active font program. Standalone states use the
			// resolved source: the text passes through a language transform first when one can be
			// created, and FontFile2 sources are measured by glyph codes.
			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				length = this.Font.GetActiveProgram().MeasureString(str, FontSize);

				if (!cached && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
				{
					var lastCharLength = this.Font.GetActiveProgram().MeasureString(str[str.Length - 1].ToString(), FontSize);
					length = length + lastCharLength * 0;
				}
			}
			else
			{
				var unicodeString = TextTransformer2.Create(str);
				if (unicodeString != null)
				{
					var resultLanguageTransform = TextEditOptions.LanguageTransformation.Default;
					if (segment != null && segment.TextEditOptions != null)
					{
						resultLanguageTransform = segment.TextEditOptions.LanguageTransformationBehavior;
					}

					string modifiedStr = unicodeString.__n892fece9082bb4022bf7ac5d(str, true, resultLanguageTransform);
					length2 = this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ComputeScalar(modifiedStr, FontSize);
				}
				else if (this.Font.ResolveSource() is FontFile2)
				{
					length2 = MeasureGlyphCodes(str, FontSize);
				}
				else
				{
					length2 = this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ComputeScalar(str, FontSize);
				}

				if (!cached && IsFontStyleSet && (GetFontStyleValue() & FontStyles.Italic) != 0)
				{
					var lastCharLength = this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ComputeScalar(str[str.Length - 1].ToString(),
						FontSize);
					length = length2 + lastCharLength * 0;
				}
				else
				{
					length = length2;
				}
			}

			// Spacing is counted per UTF-16 unit, so a surrogate pair adds it twice.
			length += CharacterSpacing * str.Length;
			var width = length * HorizontalScaling / 100;

			// Get manually adjusted widthes
			if (GetWidthAdjustmentMap() != null)
			{
				foreach (var kv in GetWidthAdjustmentMap())
				{
					if (str.Length > kv.Key)
					{
						width += kv.Value;
					}
				}
			}

			GetMeasureCache()[str] = width;

			return width;
		}

		/// <summary>
		///     Calculates string width of the graph using the state info.
		/// </summary>
		/// <param name="str">String to measure.</param>
		/// <returns>String width in units.</returns>
		private double MeasureGlyphCodes(string str, double size)
		{
			// Sums each glyph's entry rate over the divisor on a 1000-unit scale, then scales by
			// size / 1000; codes without a glyph use the zero glyph. For example, two glyphs with
			// rate 600 over divisor 1000 give 1200, and at size 10 the result is 12.
			var codes = GetCharCodes(str);
			double length = 0;
			for (var i = 0; i < codes.Length; i++)
			{
				var glyph = this.Font.ResolveSource().__nba98e4fe8b82839c65d66a26().__n7bfd0437728ecef116668b04(codes[i]);
				if (glyph == null)
				{
					glyph = Version2.GetZero();
				}

				length += (this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().GetEntryRate(glyph) /
				           this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().GetDivisor()) * 1000;
			}

			return length * size / 1000;
		}

		static uint[] GetCharCodes(string text)
		{
			// Converts text to code points: a surrogate pair becomes one code and the loop skips
			// its low half, while a character that ConvertToUtf32 rejects, such as a lone
			// surrogate, is added as its raw UTF-16 value.
			uint code;
			var codes = new System.Collections.Generic.List<uint>();

			for (var i = 0; i < text.Length; i++)
			{
				try
				{
					var codeUtf32 = Char.ConvertToUtf32(text, i);
					code = (uint) codeUtf32;
					if (code > 0xffff)
					{
						i++;
					}

					codes.Add(code);
				}
				catch (Exception e)
				{
					codes.Add(text[i]);
					PdfUtilities.IgnoreError(e);
				}
			}

			return codes.ToArray();
		}

		/// <summary>
		///     Measures the horizontal width of the given string in a graphics object.
		///     Assumes that the font size of <see cref="DraneZo.Text.TextFragment.Graph">the graphics object</see>
		///     has not been scaled, i.e. is the same as the PDF Tz scaling factor.
		///     <seealso cref="DraneZo.Text.TextFragment.Graph" />
		/// </summary>
		/// <param name="str">String to measure.</param>
		/// <returns>String width in graph space units.</returns>
		public virtual double MeasureString(string str)
		{
			// Passes true for the cached flag, so the italic branch in MeasureStringCore is
			// skipped.
			return MeasureStringCore(str, true);
		}

		/// <summary>
		///     Method measures height of character using font metrics.
		/// </summary>
		/// <param name="character">Character to measure.</param>
		/// <returns>Character height.</returns>
		public double MeasureHeight(char character)
		{
			// Uses the stored size field rather than the FontSize property, so a bound state does
			// not read the graphics holder here.
			return this.Font.GetActiveProgram().GetCharWidth((character), GetFontSizeValue());
		}

		/// <summary>
		///     Returns the ratio of the rectangle width to the width of the string at unit font size.
		/// </summary>
		/// <param name="str">String to measure.</param>
		/// <param name="rectangle">Text bounding box.</param>
		/// <returns></returns>
		internal virtual double MeasureWidthPerUnit(string str, Rectangle rectangle)
		{
			// Measures the string at size 1 and divides the rectangle width by that length; width
			// 50 over length 25 gives 2. A zero length divides by 1 instead, returning the width
			// itself.
			double length;
			if (GetSourceKind() == TextState.TextStateSource.Content)
			{
				length = this.Font.GetActiveProgram().MeasureString(str, 1);
			}
			else
			{
				length = this.Font.ResolveSource().__n2b4c2905951a8ac0c67caecf().ComputeScalar(str, 1);
			}

			return rectangle.Width / (length == 0 ? 1 : length);
		}

		internal bool IsDefaultStyle()
		{
			// Reads through the public properties, so a bound state is compared using its live
			// content values.
			if ((Font == null || Font.FontName == "Times New Roman") && (FontSize == 10 || FontSize == 0) && CharacterSpacing == 0
			    && ForegroundColor.hdfq(Color.Black) && LineSpacing == 0 && WordSpacing == 0 && !IsFontStyleSet
			    && !IsUnderlineSet && !IsStrikeOutSet && (BackgroundColor == null || BackgroundColor.hdfq(Color.Empty)))
			{
				return true;
			}

			return false;
		}

		internal void WriteXml(XmlTextWriter writer, string textStateTag)
		{
			// A default style produces no element at all: Times New Roman or no font, size 10 or
			// 0, black, zero spacings, no background and no explicit style, underline or
			// strike-out.
			if (IsDefaultStyle())
			{
				return;
			}

			// Attributes follow the set markers, except the colors, which are written whenever the
			// foreground is not black or the background is not empty; numbers use ToString with
			// the current culture.
			writer.WriteStartElement(textStateTag);
			if (IsFontSet)
			{
				writer.WriteAttributeString("Font", this.Font.FontName);
			}

			if (IsFontSizeSet)
			{
				writer.WriteAttributeString("FontSize", FontSize.ToString());
			}

			if (IsCharacterSpacingSet)
			{
				writer.WriteAttributeString("CharacterSpacing", CharacterSpacing.ToString());
			}

			if (!ForegroundColor.hdfq(Color.Black))
			{
				writer.WriteAttributeString("ForegroundColor", ForegroundColor.ToString());
			}

			if (BackgroundColor != null && !BackgroundColor.hdfq(Color.Empty))
			{
				writer.WriteAttributeString("BackgroundColor", BackgroundColor.ToString());
			}

			if (IsLineSpacingSet)
			{
				writer.WriteAttributeString("LineSpacing", LineSpacing.ToString());
			}

			if (IsWordSpacingSet)
			{
				writer.WriteAttributeString("WordSpacing", WordSpacing.ToString());
			}

			if (IsFontStyleSet)
			{
				writer.WriteAttributeString("FontStyle", Convert.ToInt32(GetFontStyleValue()).ToString());
			}

			if (IsUnderlineSet)
			{
				writer.WriteAttributeString("Underline", Underline.ToString());
			}

			if (IsStrikeOutSet)
			{
				writer.WriteAttributeString("StrikeOut", StrikeOut.ToString());
			}

			writer.WriteEndElement();
		}

		internal void ReadXml(XmlReader reader)
		{
			// Applies each known attribute through its property, so every value read is marked as
			// set; unknown attribute names are ignored, and numbers are parsed with the current
			// culture.
			int max = reader.AttributeCount;
			string name;
			for (int i = 0; i < max; i++)
			{
				reader.MoveToAttribute(i);
				name = reader.Name;
				switch (name)
				{
					case "Font":
						this.Font = FontRepository.FindFont(reader.Value);
						continue;

					case "FontSize":
						FontSize = Convert.ToSingle(reader.Value);
						continue;

					case "CharacterSpacing":
						CharacterSpacing = Convert.ToSingle(reader.Value);
						continue;

					case "BackgroundColor":
						BackgroundColor = Color.Parse(reader.Value);
						continue;

					case "ForegroundColor":
						ForegroundColor = Color.Parse(reader.Value);
						continue;

					case "WordSpacing":
						WordSpacing = Convert.ToSingle(reader.Value);
						continue;

					case "LineSpacing":
						LineSpacing = Convert.ToSingle(reader.Value);
						continue;

					case "FontStyle":
						FontStyle = (FontStyles) Convert.ToInt32(reader.Value);
						continue;

					case "Underline":
						Underline = Convert.ToBoolean(reader.Value);
						continue;

					case "StrikeOut":
						StrikeOut = Convert.ToBoolean(reader.Value);
						continue;
				}
			}

			// Then it scans the nodes that follow: a Tab element loads tab stops, while any other
			// element, text or end element stops reading.
			bool flag = false;
			while (flag || reader.Read())
			{
				flag = false;
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						// Only a TextFragmentState can take tab stops; for any other state the
						// cast throws. After the tab stops are read, four Read calls move past the
						// tab markup, and the flag makes the loop examine the current node without
						// another Read.
						if (reader.Name == "Tab")
						{
							var fragmentState = (TextFragmentState) this;
							fragmentState.SetTabStops(new TabStops());
							fragmentState.TabStops.ReadTabStops(reader);
							reader.Read();
							reader.Read();
							reader.Read();
							reader.Read();
							flag = true;
						}
						else
						{
							return;
						}

						break;

					case XmlNodeType.Text:
						return;

					case XmlNodeType.EndElement:
						return;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Builds a standalone copy that holds only the explicitly set properties, assigned through
		/// the properties so the copy marks them as set too; vertical alignment, baseline shift,
		/// tab settings and width adjustments are not copied.
		/// </summary>
		internal virtual TextState CopySetProperties()
		{
			TextState customState = new TextState();
			if (IsFontSet)
			{
				customState.Font = GetFontOrDefault();
			}

			if (IsFontSizeSet)
			{
				customState.FontSize = FontSize;
			}

			if (IsCharacterSpacingSet)
			{
				customState.CharacterSpacing = GetCharacterSpacingValue();
			}

			if (IsForegroundColorSet)
			{
				customState.ForegroundColor = foregroundColor;
			}

			if (IsStrokingColorSet)
			{
				customState.StrokingColor = strokingColor;
			}

			if (IsLineSpacingSet)
			{
				customState.LineSpacing = GetLineSpacingValue();
			}

			if (IsHorizontalScalingSet)
			{
				customState.HorizontalScaling = horizontalScaling;
			}

			if (IsWordSpacingSet)
			{
				customState.WordSpacing = GetWordSpacingValue();
			}

			if (IsFontStyleSet)
			{
				customState.FontStyle = GetFontStyleValue();
			}

			if (IsBackgroundColorSet)
			{
				customState.BackgroundColor = GetBackgroundFill();
			}

			if (IsUnderlineSet)
			{
				customState.Underline = GetUnderlineFlag();
			}

			if (IsStrikeOutSet)
			{
				customState.StrikeOut = GetStrikeOutFlag();
			}

			if (IsInvisibilitySet)
			{
				customState.Invisible = GetInvisibleFlag();
			}

			if (IsRenderingModeSet)
			{
				customState.RenderingMode = GetRenderingModeValue();
			}

			if (IsHorizontalAlignmentSet)
			{
				customState.HorizontalAlignment = horizontalAlignment;
			}

			if (IsSubSuperscriptSet)
			{
				customState.widthScaleFactorFlag = widthScaleFactorFlag;
				customState.Superscript = Superscript;
				customState.Subscript = Subscript;
			}

			return customState;
		}

		/// <summary>
		/// Fills only font, size, foreground color and line spacing from source where this state
		/// has no explicit value; the property assignments mark them as set.
		/// </summary>
		internal void CopyMissingFrom(TextState source)
		{
			if (!IsFontSet)
			{
				Font = source.Font;
			}

			if (!IsFontSizeSet)
			{
				FontSize = source.FontSize;
			}

			if (!IsForegroundColorSet)
			{
				ForegroundColor = source.ForegroundColor;
			}

			if (!IsLineSpacingSet)
			{
				LineSpacing = source.LineSpacing;
			}
		}
	}
}
