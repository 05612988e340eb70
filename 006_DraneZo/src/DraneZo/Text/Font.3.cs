using System;
using System.IO;

namespace DraneZo.Text
{
	/// <summary>
	/// Represents the font.
	/// </summary>
	public sealed class Font
	{
		/// <summary>
		/// isInitialized stays false here, so the embedding setters below only store flags and make
		/// no descriptor calls; changed is still null, so no event fires.
		/// </summary>
		internal Font(FontModel font, bool initEmbeddingParams = true)
		{
			this.SetFontModel(font);
			this.fontName = font.Title();
			this.isAccessible = true;
			if (initEmbeddingParams)
			{ 
				if (!(font is SubsettableFont))
				{
					this.IsEmbedded = true;
					this.IsSubset = true;
				}
			}
		}

		internal Font(FontDocument pdf, FontDescriptor font)
		{
			this.Initialize(pdf, font);
		}

		#region Members
		/// <summary>
		/// Handles changes of font embedding parameters.
		/// </summary>
		private EventHandler changed;

		/// <summary>
		/// Adds a change handler.
		/// </summary>
		/// <param name="del"></param>
		internal void AddChangedHandler(EventHandler del)
		{
			// Compare-and-swap retry: if another thread replaced the delegate between the read and
			// the exchange, the loop combines again with the newer value, so no handler is lost.
			EventHandler handler2;
			EventHandler handler = this.changed;
			do
			{
				handler2 = handler;
				EventHandler value = (EventHandler)System.Delegate.Combine(handler2, del);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, value, handler2);
			}
			while (handler != handler2);
		}

		/// <summary>
		/// Removes a change handler.
		/// </summary>
		/// <param name="del"></param>
		internal void RemoveChangedHandler(EventHandler del)
		{
			EventHandler handler2;
			EventHandler handler = this.changed;
			do
			{
				// Same retry as AddChangedHandler, so a concurrent add is not undone.
				handler2 = handler;
				EventHandler value = (EventHandler)System.Delegate.Remove(handler2, del);
				handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.changed, value, handler2);
			}
			while (handler != handler2);
		}
		#endregion

		#region Fields
		private string fontName;

		private bool isEmbedded;

		private bool isSubset;

		private bool isAccessible;

		private bool isInitialized;

		private string fontFamily;

		private FontDocument document;
		#endregion

		#region Properties
		/// <summary>
		/// Contains the font descriptor of the document.
		/// </summary>
		private FontDescriptor descriptor;

		/// <summary>
		/// Gets the font descriptor.
		/// </summary>
		internal FontDescriptor GetDescriptor()
		{
			return this.descriptor;
		}

		/// <summary>
		/// Sets the font descriptor.
		/// </summary>
		/// <param name="value"></param>
		internal void SetDescriptor(FontDescriptor value)
		{
			this.descriptor = value;
		}

		/// <summary>
		/// Real font used.
		/// </summary>
		private FontModel fontModel;

		/// <summary>
		/// Gets real font used.
		/// </summary>
		internal FontModel GetFontModel()
		{
			return this.fontModel;
		}

		/// <summary>
		/// Sets real font used.
		/// </summary>
		internal void SetFontModel(FontModel value)
		{
			this.fontModel = value;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Gets the font name.
		/// </summary>
		public string FontName
		{
			get { return this.fontName; }
		}

		/// <summary>
		/// Returns decoded font name.
		/// </summary>
		public string DecodedFontName
		{
			get
			{
				FontDescriptor font = this.GetCurrentDescriptor();
				// The stored name is returned as is when there is no descriptor, when
				// GetShadowColor is null, or when FontNameValidator.glrg accepts the name.
				if (font == null || font.GetShadowColor() == null) return fontName;
				if (FontNameValidator.glrg(fontName)) return fontName;
				FontNameDecoder map = new FontNameDecoder(font, font.GetShadowColor().__nbab8572050ce3f02483b0869().__n23adccc4db67cdd1fc373ff4(), false);
				return font.ToText(map);
			}
		}

		/// <summary>
		/// Gets BaseFont name without encoding name from FontName.
		/// </summary>
		public string BaseFont
		{
			get
			{
				FontDescriptor font = GetCurrentDescriptor();
				// Returns an empty string, not null, when the descriptor data is missing.
				if (font == null || font.GetShadowColor() == null) return string.Empty;
				return font.GetShadowColor().__nbab8572050ce3f02483b0869().__n23adccc4db67cdd1fc373ff4();
			}
		}

		/// <summary>
		/// Gets last font embedding exception.
		/// </summary>
		public string GetLastFontEmbeddingError()
		{
			// Assumes any descriptor is an EmbeddableFont; another descriptor type makes the cast
			// throw.
			return (this.GetDescriptor() != null) ? ((EmbeddableFont)this.GetDescriptor()).__nfafbbe966a13f27f7c431de7() : string.Empty;
		}

		/// <summary>
		/// Sets or gets the bool value determine is the font embedded.
		/// </summary>
		public bool IsEmbedded
		{
			get {  return this.isEmbedded;	}
			set
			{
				// Switching embedding off also switches subsetting off, because IsSubset forces
				// embedding back on whenever subsetting is in effect.
				if (!value)
				{
					this.IsSubset = false;
				}
				// Once the font is initialized and accessible, the value is applied to the
				// descriptor and read back, so the property can end up differing from the value
				// set. Turning embedding on in the restricted version returns early without
				// raising changed.
				if (this.isInitialized && this.isAccessible)
				{
					if (value && this.IsRestrictedVersion())
						return;
					this.GetDescriptor().SetVisible(value);
					isEmbedded = this.GetDescriptor().IsClipped();
				}
				else
				{
					this.isEmbedded = value;
				}
				EventHandler handler = this.changed;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets bool value determine the use of a font subsets while the font embedding.
		/// </summary>
		public bool IsSubset
		{
			get
			{
				// For initialized, accessible fonts whose descriptor is not IsFilled, the
				// descriptor decides and the field is ignored.
				if (this.isInitialized && this.isAccessible && !this.GetDescriptor().IsFilled())
				{
					return this.GetDescriptor().IsItalic();
				}
				return this.isSubset;
			}
			set
			{
				if (this.isInitialized && this.isAccessible && !this.GetDescriptor().IsFilled())
				{
					if (value && this.IsRestrictedVersion())
					{
						return;
					}
					if (value)
					{
						this.GetDescriptor().Save();
					}
					else
					{
						this.GetDescriptor().Restore();
					}
					isSubset = this.GetDescriptor().IsItalic();
					isEmbedded = this.GetDescriptor().IsClipped();
					EventHandler handler = this.changed;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				}
				else
				{
					this.isSubset = value;
				}
				// Reads the getter, not the field, so the descriptor's actual state decides.
				// Setting IsEmbedded to true never calls back into IsSubset, so this does not
				// recurse.
				if (this.IsSubset)
				{
					if (this.GetDescriptor() != null && this.GetDescriptor().IsFilled())
					{
						((EmbeddableFont)this.GetDescriptor()).bhnr(FontNameCodec.akwo(FontNameCodec.akyt(EmbeddableFont.bhnu(this.FontName))));
					}
					this.IsEmbedded = true;
				}
			}
		}

		/// <summary>
		/// Gets a bool value determine is font accessible for changing bu user or not.
		/// </summary>
		public bool IsAccessible
		{
			get
			{
				return this.isAccessible;
			}
		}

		/// <summary>
		/// Gets <see cref="IFontOptions"/> instance that provides additional options that are specific to this font instance.
		/// </summary>
		public IFontOptions FontOptions
		{
			get {  return this.GetOptions();	}
		}

		/// <summary>
		/// Gets the font descriptor.
		/// </summary>
		internal FontDescriptor GetCurrentDescriptor()
		{
			return this.GetDescriptor();
		}

		/// <summary>
		/// Gets real font used, falling back to the font of the descriptor.
		/// </summary>
		internal FontModel ResolveFontModel()
		{
			// The explicitly set model wins over the descriptor's font; the result is null when
			// neither exists.
			if (this.GetFontModel() != null)
			{
				return this.GetFontModel();
			}
			if (this.GetDescriptor() != null)
			{
				if (this.GetDescriptor().GetFont() != null)
					return this.GetDescriptor().GetFont();
			}
			return null;
		}

		/// <summary>
		/// Gets real font name.
		/// </summary>
		internal string ResolveFontName()
		{
			if (this.GetDescriptor() == null)
				return this.FontName;
			return this.GetDescriptor().GetEncoding();
		}

		/// <summary>
		/// Initializes new instance of the <see cref="Font"/> class.
		/// </summary>
		internal void Initialize(FontDocument pdf, FontDescriptor typeface)
		{
			// All flags are reset, and isInitialized is set only at the end. A Font first built
			// from a FontModel, as FontAbsorber does, loses those defaults but keeps the model,
			// which still wins in ResolveFontModel.
			this.isEmbedded = false;
			this.isAccessible = false;
			this.isInitialized = false;
			this.isSubset = false;
			this.document = pdf;
			this.SetDescriptor(typeface);
			// Without a clip path, embedding stays false.
			if (typeface.GetClipPath() != null)
				this.isEmbedded = typeface.IsClipped();
			this.fontName = typeface.__n79399b4e521a58c009befe09();
			// Fallback name order: GetFontItalic when the descriptor is stroked and it is present,
			// otherwise GetTextMatrix. With neither, the name stays null or empty.
			if (this.fontName == null || this.fontName == string.Empty)
			{
				if (typeface.GetTextMatrix() != null)
				{
					if (typeface.IsStroked() && typeface.GetFontItalic() != null)
						this.fontName = typeface.GetFontItalic().__n8fa384ce62589c0a34296a43();
					else
						this.fontName = typeface.GetTextMatrix().__n8fa384ce62589c0a34296a43();
				}
			}
			this.isSubset = typeface.IsItalic();
			if (this.isSubset)
			{
				// For subsets, the first output of FontNameParser.flbf replaces fontName, and the
				// family is then taken from the descriptor.
				FontNameParser.flbf(this.fontName, out this.fontName, out this.fontFamily);
				this.fontFamily = typeface.GetFontFamily();
			}
			this.isAccessible = typeface.IsClosed();
			// The option defaults to true, so error reporting is registered unless it is changed.
			// Reading FontOptions creates the options object.
			if (this.FontOptions.NotifyAboutFontEmbeddingError)
				((EmbeddableFont)typeface).__n3a6a13f7d33491b711878752(this);
			this.isInitialized = true;
		}

		/// <summary>
		/// Used to create a copy.
		/// </summary>
		internal Font CloneFont()
		{
			// Shallow copy: the clone shares the descriptor, the model, the document, the change
			// handlers and the options object, whose font field still points at this instance.
			return (Font)this.MemberwiseClone();
		}
		
		private FontOptionsImpl GetOptions()
		{
			if (this.options == null)
				this.options = new FontOptionsImpl(this);
			return this.options;
		}
		#endregion

		#region Exporting
		/// <summary>
		/// Saves the font to a stream.
		/// </summary>
		/// <param name="stream">Stream to save font.</param>
		public void Save(Stream stream)
		{
			// Writes only the first entry returned by gbel and needs ResolveFontModel to return a
			// model.
			byte[] bytes = FontFileEncoder.chth(ResolveFontModel().Shape().gbel()[0]);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion

		#region Measuring

		/// <summary>
		/// Calculates a string width (kerning isn't supported).
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fontSize"></param>
		public double MeasureString(string str, float fontSize)
		{
			// Measuring through the descriptor takes priority; 0 is returned when there is neither
			// a descriptor nor a model.
			if (this.GetCurrentDescriptor() != null)
			{
				return this.GetCurrentDescriptor().MeasureText(str, fontSize);
			}
			else if (this.GetFontModel() != null)
			{
				double result = 0.0;
				if (this.GetFontModel() is TrueTypeFont && ((TrueTypeFont)this.GetFontModel()).__nc3c3c4c2d6afa32f788c55f2().elqb() != null)
				{
					for (int i = 0; i < str.Length; i++)
					{
						// Characters with no glyph add nothing to the width.
						Glyph cid = this.GetFontModel().__n61849bfcec882cebf797eb44().__n54a776db40000519ce328733(str[i]);
						if (cid != null)
						{
							double val = this.GetFontModel().Border().__n0f4b6f3b3724f4d14278bdcc(cid);
							// Example with divisor D = 1000: an advance of 2500 exceeds both 2048
							// and 2000, so it is clamped to 1000.
							if (val > 2048 && val > this.GetFontModel().Border().__n151e73775c97a959fe7fcbd2() * 2)
								val = this.GetFontModel().Border().__n151e73775c97a959fe7fcbd2();
							// Widths are summed in 1000 units per font size. An advance of 500
							// with D = 1000 adds 500, and at fontSize 12 the total becomes 500 *
							// 12 / 1000 = 6.
							result += val / this.GetFontModel().Border().__n151e73775c97a959fe7fcbd2() * 1000;
						}
					}
					return result * fontSize / 1000.0;
				}
				else
				{
					return this.GetFontModel().Border().__n6c09973d4c5d7b00e512947d(str, fontSize);
				}
			}
			return 0d;
		}
		#endregion

		private bool IsRestrictedVersion()
		{
			if (this.document == null)
				return false;
			// Exact string match on the version; when this returns true, IsEmbedded and IsSubset
			// refuse to switch on.
			if (this.document.Scope().__nbff701b4af7f39952e9a8b5a().Version.Equals("4.2.0"))
				return true;
			return false;
		}

		#region Nested Types
		private FontOptionsImpl options;

		/// <summary>
		/// Provides additional options that are specific to this font instance.
		/// </summary>
		private sealed class FontOptionsImpl : IFontOptions
		{
			private readonly Font font;

			public FontOptionsImpl(Font font)
			{
				this.font = font;
			}

			/// <summary>
			/// Gets or sets whether errors made while embedding the font are
			/// reported via GetLastFontEmbeddingError method.
			/// </summary>
			public bool NotifyAboutFontEmbeddingError
			{
				get { return this.notifyAboutFontEmbeddingError;	}
				set
				{
					this.notifyAboutFontEmbeddingError = value;
					// The new value is pushed to the descriptor right away; a descriptor that is
					// not an EmbeddableFont makes the cast throw.
					if (this.font.GetDescriptor() != null)
						((EmbeddableFont)this.font.GetDescriptor()).__n852a2d1045076ffb5ea14d7e(value);
				}
			}

			private bool notifyAboutFontEmbeddingError = true;
		}
		#endregion
	}
}
