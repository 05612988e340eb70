/*
 * Wraps a font that is backed either by a font program, by a node and metrics model, or by both.
 * Embedding and subset state live in local fields at first. After Initialize has run on a model
 * that reports IsSmooth, the IsEmbedded and IsSubset setters push values into the model and read
 * them back. Registered change handlers are raised after embedding or subset changes. Name, width
 * measurement and saving prefer the model when one is set and fall back to the program otherwise.
 */
using System;
using System.Threading;

namespace DraneZo.Text
{
	/// <summary>
	/// Provides the services in defining a font.
	/// </summary>
	public sealed class Font
	{
		/// <summary>
		/// Keeps the embedding-error flag locally and also pushes it to the model when one exists,
		/// so the option can be set before or after a model is attached. It assumes the model is a
		/// TrueTypeFontProgram.
		/// </summary>
		private sealed class FontOptionsSettings : IFontOptions
		{
			private readonly Font font;

			/// <summary>
			/// Defaults to true, so Initialize attaches this Font to its model unless the option
			/// was turned off first.
			/// </summary>
			private bool _isNotifyAboutFontEmbeddingError = true;

			public bool NotifyAboutFontEmbeddingError
			{
				get
				{
					return _isNotifyAboutFontEmbeddingError;
				}
				set
				{
					_isNotifyAboutFontEmbeddingError = value;
					if (font.GetModel() != null)
					{
						((TrueTypeFontProgram)font.GetModel()).setNotifyAboutFontEmbeddingError(value);
					}
				}
			}

			public FontOptionsSettings(Font font)
			{
				this.font = font;
			}
		}

		private string fontName;

		private bool isEmbedded;

		private bool isSymbolic;

		private bool isFontAccessible;

		/// <summary>
		/// Becomes true only at the end of Initialize. Until then the embedding and subset setters
		/// write plain fields and never touch the model.
		/// </summary>
		private bool isDelayedEmbeddingDependsOnTypeface;

		private string subType;

		private INodeBase node;

		private EventHandler onFontUpdated;

		private FontOptionsSettings fontOptions;

		private FontMetrics2 model;

		private IDocumentAccessor program;

		/// <summary>
		/// The name comes from the program. Unless settingIsEmbedded is false or the program is a
		/// TrueTypeFontImpl, the property setters mark the font embedded and subset. Because no
		/// model is set yet, those setters only write fields and raise onFontUpdated.
		/// </summary>
		internal Font(IDocumentAccessor program, bool settingIsEmbedded = true)
		{
			SetProgram(program);
			fontName = GetProgram().getFontBaseFamilyName();
			isFontAccessible = true;
			if (settingIsEmbedded && !(program is TrueTypeFontImpl))
			{
				IsEmbedded = true;
				IsSubset = true;
			}
		}

		internal Font(INodeBase node, FontMetrics2 model)
		{
			Initialize(node, model);
		}

		/// <summary>
		/// A lock-free add: it combines the handler with a snapshot and publishes it with
		/// CompareExchange. If another thread changed the field in between, it retries on the new
		/// value so neither handler is lost.
		/// </summary>
		internal void AddChangeHandler(EventHandler handler)
		{
			EventHandler current = onFontUpdated;
			EventHandler expected;
			do
			{
				expected = current;
				EventHandler value = (EventHandler)Delegate.Combine(expected, handler);
				current = Interlocked.CompareExchange(ref onFontUpdated, value, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		internal void RemoveChangeHandler(EventHandler handler)
		{
			EventHandler current = onFontUpdated;
			EventHandler expected;
			do
			{
				expected = current;
				EventHandler value = (EventHandler)Delegate.Remove(expected, handler);
				current = Interlocked.CompareExchange(ref onFontUpdated, value, expected);
			}
			while (!ReferenceEquals(current, expected));
		}

		/// <summary>
		/// The model can be null when the Font was built from a program only, so most callers check
		/// it first.
		/// </summary>
		internal FontMetrics2 GetModel()
		{
			return model;
		}

		internal void SetModel(FontMetrics2 model)
		{
			this.model = model;
		}

		internal IDocumentAccessor GetProgram()
		{
			return program;
		}

		internal void SetProgram(IDocumentAccessor program)
		{
			this.program = program;
		}

		/// <summary>
		/// Gets the name of the font.
		/// </summary>
		public string FontName => fontName;

		/// <summary>
		/// Gets the name of the decoded font.
		/// </summary>
		public string DecodedFontName
		{
			get
			{
				FontMetrics2 model = GetModelHandle();
				if (model == null || model.ShadowColor() == null)
				{
					return fontName;
				}
				if (CharacterClassifier.IsEmbeddedFontName(fontName))
				{
					return fontName;
				}
				// Wraps the model's attribute font name in a PdfString and lets the model format
				// it into readable text.
				PdfString name = new PdfString(model, model.ShadowColor().GetAttributes().GetFontName(), false);
				return model.Format(name);
			}
		}

		/// <summary>
		/// Gets the name of the base font.
		/// </summary>
		public string BaseFont
		{
			get
			{
				FontMetrics2 model = GetModelHandle();
				if (model == null || model.ShadowColor() == null)
				{
					return string.Empty;
				}
				return model.ShadowColor().GetAttributes().GetFontName();
			}
		}

		/// <summary>
		/// Will return detailed description of the last failure to use font for embedding.
		/// </summary>
		public string GetLastFontEmbeddingError()
		{
			if (GetModel() != null)
			{
				return ((TrueTypeFontProgram)GetModel()).getLastFontEmbeddingError();
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether this font is embedded.
		/// </summary>
		public bool IsEmbedded
		{
			get
			{
				return isEmbedded;
			}
			set
			{
				// Turning embedding off clears the subset flag first, because the IsSubset setter
				// treats subset as implying embedded.
				if (!value)
				{
					IsSubset = false;
				}
				// On the model-driven path, a true result from tryCreateValidFontFile makes the
				// setter return early with no change and no event. Otherwise the value goes to the
				// model through IsVisible and is read back, so isEmbedded reflects what the model
				// accepted.
				if (isDelayedEmbeddingDependsOnTypeface && isFontAccessible)
				{
					if (value && tryCreateValidFontFile())
					{
						return;
					}
					GetModel().IsVisible(value);
					isEmbedded = GetModel().IsVisible();
				}
				else
				{
					isEmbedded = value;
				}
				if (onFontUpdated != null)
				{
					onFontUpdated(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this font is subset.
		/// </summary>
		public bool IsSubset
		{
			get
			{
				// Falls back to the stored field unless the model-driven path applies and the
				// model is not IsStroked.
				if (!isDelayedEmbeddingDependsOnTypeface || !isFontAccessible || GetModel().IsStroked())
				{
					return isSymbolic;
				}
				return GetModel().IsItalic();
			}
			set
			{
				if (isDelayedEmbeddingDependsOnTypeface && isFontAccessible && !GetModel().IsStroked())
				{
					if (value && tryCreateValidFontFile())
					{
						return;
					}
					if (value)
					{
						GetModel().Save();
					}
					else
					{
						GetModel().Restore();
					}
					isSymbolic = GetModel().IsItalic();
					isEmbedded = GetModel().IsVisible();
					if (onFontUpdated != null)
					{
						onFontUpdated(this, EventArgs.Empty);
					}
				}
				else
				{
					isSymbolic = value;
				}
				// Stops here unless the font now reads as subset. In that case, a stroked model
				// gets its font name rewritten with a subset prefix built from FontName, and then
				// the font is marked embedded.
				if (!IsSubset)
				{
					return;
				}
				if (GetModel() != null && GetModel().IsStroked())
				{
					(GetModel() as TrueTypeFontProgram).UpdateFontName(PdfObjectFactory.AddSubsetPrefix(PdfObjectFactory.CreateName(TrueTypeFontProgram.GetBaseName(FontName))));
				}
				IsEmbedded = true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this font is accessible (i.e. not removed from the Document through optimization).
		/// </summary>
		public bool IsAccessible => isFontAccessible;

		/// <summary>
		/// Gets font options.
		/// </summary>
		public IFontOptions FontOptions => GetFontOptions();

		internal FontMetrics2 GetModelHandle()
		{
			return GetModel();
		}

		/// <summary>
		/// Prefers the program and falls back to the model's FillPattern. It returns null when
		/// neither a program nor a model is set.
		/// </summary>
		internal IDocumentAccessor GetEffectiveProgram()
		{
			if (GetProgram() != null)
			{
				return GetProgram();
			}
			return GetModel()?.FillPattern();
		}

		internal string GetEffectiveName()
		{
			if (GetModel() == null)
			{
				return FontName;
			}
			return GetModel().GetBaseFontName();
		}

		/// <summary>
		/// Resets every flag first, so it can re-initialize a Font that the program constructor
		/// already configured, as FontAbsorber does. The flag that enables the model-driven path is
		/// set last.
		/// </summary>
		internal void Initialize(INodeBase node, FontMetrics2 model)
		{
			isEmbedded = false;
			isFontAccessible = false;
			isDelayedEmbeddingDependsOnTypeface = false;
			isSymbolic = false;
			this.node = node;
			SetModel(model);
			if (model.Matrix() != null)
			{
				isEmbedded = model.IsVisible();
			}
			fontName = model.FontName();
			// An empty model name falls back to a family name. That name comes from StrokeGradient
			// when the model IsClipped and StrokeGradient exists, and from FillGradient otherwise.
			if (fontName == null || fontName == string.Empty)
			{
				if (model.FillGradient() != null)
				{
					if (model.IsClipped() && model.StrokeGradient() != null)
					{
						fontName = model.StrokeGradient().getFontBaseFamilyName();
					}
					else
					{
						fontName = model.FillGradient().getFontBaseFamilyName();
					}
				}
			}
			isSymbolic = model.IsItalic();
			// For a subset font, ExtractFontSubset splits the name, and the subType it returns is
			// then replaced by the model's FontFamily.
			if (isSymbolic)
			{
				FontBuilder.ExtractFontSubset(fontName, out fontName, out subType);
				subType = model.FontFamily();
			}
			isFontAccessible = model.IsSmooth();
			if (GetFontOptions().NotifyAboutFontEmbeddingError)
			{
				((TrueTypeFontProgram)model).AttachFont(this);
			}
			isDelayedEmbeddingDependsOnTypeface = true;
		}

		/// <summary>
		/// A shallow copy: the model, program, node, handler list and options object are all shared
		/// with the original, and the options object still refers to the original Font.
		/// </summary>
		internal Font Clone()
		{
			return (Font)MemberwiseClone();
		}

		private FontOptionsSettings GetFontOptions()
		{
			return fontOptions ?? (fontOptions = new FontOptionsSettings(this));
		}

		/// <summary>
		/// Saves the font into the stream.
		/// </summary>
		/// <param name="stream">The stream into which the font will be saved.</param>
		public void Save(System.IO.Stream stream)
		{
			// Writes only the first font-data entry. It needs an effective program that has a
			// FillGradient.
			byte[] bytes = DictionaryHelper.ToBytes(GetEffectiveProgram().FillGradient().GetFontData()[0]);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Calculates the string width.
		/// </summary>
		/// <param name="str">The string to calculate the width for.</param>
		/// <param name="fontSize">Size of the font.</param>
		/// <example>
		/// Sample:
		/// <CODE>
		/// TextSegment segment = new TextSegment("Sample String");
		/// segment.TextState.Font.MeasureString("Sample String", segment.TextState.FontSize);
		/// </CODE>
		/// </example>
		public double MeasureString(string str, float fontSize)
		{
			if (GetModelHandle() != null)
			{
				return GetModelHandle().MeasureText(str, fontSize);
			}
			if (GetProgram() != null)
			{
				double num = 0.0;
				// For a DeflateSource with a cmap, each mapped glyph's width is scaled to 1000
				// units per default width, and unmapped characters are skipped. For example, with
				// a default width of 2048 a glyph of width 1024 adds 500, so two such glyphs at
				// size 10 give 1000 × 10 / 1000 = 10. A width above 2048 that is also more than
				// twice the default is replaced by the default width.
				if (GetProgram() is DeflateSource && ((DeflateSource)GetProgram()).GetFontTables().GetCmap() != null)
				{
					for (int i = 0; i < str.Length; i++)
					{
						Glyph2 glyph = GetProgram().GetEncodingInfo().GetGlyph(str[i]);
						if (glyph == null)
						{
							continue;
						}
						double glyphWidth = GetProgram().getMetrics().GetGlyphWidth(glyph);
						if (glyphWidth > 2048.0 && glyphWidth > GetProgram().getMetrics().getDefaultMoreAccurateWidth() * 2u)
						{
							glyphWidth = GetProgram().getMetrics().getDefaultMoreAccurateWidth();
						}
						num += glyphWidth / GetProgram().getMetrics().getDefaultMoreAccurateWidth() * 1000.0;
					}
					return num * fontSize / 1000.0;
				}
				return GetProgram().getMetrics().MeasureText(str, fontSize);
			}
			// Returns zero when there is neither a model nor a program.
			return 0.0;
		}

		/// <summary>
		/// Returns false without a node. It returns true only when the node's style metadata
		/// Version equals a resource string, and the setters treat true as a signal to leave their
		/// state unchanged.
		/// </summary>
		private bool tryCreateValidFontFile()
		{
			if (node == null)
			{
				return false;
			}
			if (node.GetStyle().GetMetadata().Version.Equals(ResourceStrings.GetString(937341541)))
			{
				return true;
			}
			return false;
		}
	}
}
