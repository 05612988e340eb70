/*
 * Wraps a font for text processing, built either from a font program or by Initialize from a
 * graphics descriptor, the object that holds the font's state in the document. Until Initialize
 * has set _substitutionSubscription, the IsEmbedded and IsSubset properties only read and write
 * local fields. After it, and while the font is accessible, writes go through the descriptor and
 * the flags are read back from it. Subscribers added through AddChangedHandler are told when the
 * embedding or subset state changes. Clone makes a shallow copy that shares the descriptor, the
 * font program, the handler list and the options adapter.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Text
{
	/// <summary>
	/// Represent the properties and methods of the font used in text.
	/// </summary>
	public sealed class Font
	{
		private String _fontName;
		private bool _isEmbedded;
		private bool _isSubset;
		private bool _isAccessible;
		/// <summary>
		/// Set only as the last step of Initialize; while false, IsEmbedded and IsSubset keep their
		/// state purely in the local fields.
		/// </summary>
		private bool _substitutionSubscription;
		private String _fontStyles;
        private IChildCollection _pdfDocumentBase;

        private EventHandler _substitutionStatusChanged;

		private FontOptionsAdapter _fontOptions;

		private IGraphicsContext _descriptor;

        private IDocumentNode2 _fontProgram;

		/// <summary>
		/// Takes its name from the program's alias and marks the font accessible. When isEmbedded
		/// is requested and the program is not an euv, it sets IsEmbedded and IsSubset through
		/// their setters, which only write fields here because no descriptor is attached yet.
		/// </summary>
		internal Font(IDocumentNode2 fontToSubstitute, bool isEmbedded = true)
		{
            SetFontProgram(fontToSubstitute);

			_fontName = GetFontProgram().GetAlias();
			_isAccessible = true;

            if (isEmbedded)
            {
                if (!(fontToSubstitute is euv))
                {
                    IsEmbedded = true;
                    IsSubset = true;
                }
            }
		}

	
      /// <summary>
      /// Initializes a new instance of the Font class.
      /// </summary>
        internal Font(IChildCollection pdfDocumentBase, IGraphicsContext parentFont)
		{
            Initialize(pdfDocumentBase, parentFont);
        }

        /// <summary>
        /// Delegates are immutable, so Combine builds a new list and CompareExchange installs it
        /// only if the field still holds the list that was read. If another thread swapped it in
        /// between, the loop retries with the list it now finds, so no concurrent add is lost.
        /// </summary>
        internal void AddChangedHandler(EventHandler handler)
        {
            // thread-safe event subscription
            EventHandler oldHandler = _substitutionStatusChanged;
            EventHandler assumedHandler;
            do
            {
                assumedHandler = oldHandler;
                EventHandler newHandler = (EventHandler)EventHandler.Combine(assumedHandler, handler);
                oldHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _substitutionStatusChanged, newHandler, assumedHandler);
            }
            while (oldHandler != assumedHandler); // handler could be changed by other thread
        }

        /// <summary>
        /// Same compare-and-swap loop as AddChangedHandler, using Remove to build the new list.
        /// </summary>
        internal void RemoveChangedHandler(EventHandler handler)
        {
            // thread-safe event subscription
            EventHandler oldHandler = _substitutionStatusChanged;
            EventHandler assumedHandler;
            do
            {
                assumedHandler = oldHandler;
                EventHandler newHandler = (EventHandler)EventHandler.Remove (assumedHandler, handler);
                oldHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _substitutionStatusChanged, newHandler, assumedHandler);
            }
            while (oldHandler != assumedHandler); // handler could be changed by other thread
        }

        internal IGraphicsContext GetDescriptor()
        {
            return _descriptor;
        }

        internal void SetDescriptor(IGraphicsContext descriptor)
        {
            _descriptor = descriptor;
        }

        internal IDocumentNode2 GetFontProgram()
        {
            return _fontProgram;
        }

        internal void SetFontProgram(IDocumentNode2 fontProgram)
        {
            _fontProgram = fontProgram;
        }

		#region Public properties and methods
		/// <summary>
		/// Gets name of the font.
		/// </summary>
		public String FontName
		{
			get { return _fontName; }
		}

		/// <summary>
		/// Gets a name decoding from encoding.
		/// </summary>
		public String DecodedFontName
		{
			// Returns the stored name when there is no descriptor or it has no text color, or when
			// fan.bmdu accepts the name; otherwise the name is rebuilt by the descriptor from the
			// text color data.
			get 
			{
				IGraphicsContext obj = GetCurrentDescriptor();
                if (obj != null && obj.GetTextColor() != null)
                {
                    if (fan.bmdu(_fontName))
                    {
                        return _fontName;
                    }
                    else
                    {
                        NativeDateWrapper wrapper = new NativeDateWrapper((IChildCollection)obj, obj.GetTextColor().__n9f38e9bdcd33c1baa752d401().__ne041d892e739497d0bb32549(), false);
                        return obj.GetTextFormatDefault((IOptionSet)wrapper);
                    }
                }
                else
                {
                    return _fontName;
                }
			}
		}
        /// <summary>
        /// Return BaseFont of parent font object
        /// </summary>
        public string BaseFont
        {
            get
            {
                // Empty string, never null, when there is no descriptor or it has no text color.
                var parent = GetCurrentDescriptor();
                return parent == null || parent.GetTextColor() == null ? string.Empty : parent.GetTextColor().__n9f38e9bdcd33c1baa752d401().__ne041d892e739497d0bb32549();
            }
        }

		/// <summary>
		/// Return LastEmbeddingError of parent font object
		/// </summary>
		public string GetLastFontEmbeddingError()
		{
			// Empty string when no descriptor is attached; otherwise the descriptor is cast to
			// LayoutState2 to read the error.
			return GetDescriptor() != null ? ((LayoutState2)GetDescriptor()).__n94a23bb66d78889fa1d2e7a5() : string.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether the font is embedded.
		/// </summary>
		public bool IsEmbedded
		{
			get { return _isEmbedded; }
			set
			{
				// Turning embedding off also clears the subset flag first, since a subset font
				// must be embedded.
				if (!value)
				{
					IsSubset = false;
				}

                // When it is true and the document counts as substituted, the early return skips
                // both the descriptor and the notification. Otherwise the descriptor is asked to
                // clip and the flag is read back, so _isEmbedded shows what the descriptor kept,
                // which may differ from value.
                if (_substitutionSubscription && _isAccessible)
                {
                    if (value && IsSubstituted())
                    {
                        return;
                    }
                    else
                    {
                        GetDescriptor().SetClipped(value);
                        _isEmbedded = GetDescriptor().IsClipped();
                    }
                }
                else
                {
                    _isEmbedded = value;
                }

                // notify substitution status changing
                EventHandler handler = _substitutionStatusChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
			}
		
		}

		/// <summary>
		/// Gets a value indicating whether the font is subgroup.
		/// </summary>
		public bool IsSubset
		{
            get {
                // When the descriptor reports stroke enabled, the cached field is used; otherwise
                // the live path-open state of the descriptor is the answer.
                if (_substitutionSubscription && _isAccessible)
                {
                    if (GetDescriptor().IsStrokeEnabled())
                    {
                        return _isSubset;
                    }
                    else
                    {
                        return GetDescriptor().IsPathOpen();
                    }
                }
                return _isSubset;
            }
			set
			{
                // The descriptor is only changed when stroke is disabled; BeginPage or EndPage
                // applies the request, and both flags are then read back because the descriptor
                // may change embedding too.
                if (_substitutionSubscription && _isAccessible && !GetDescriptor().IsStrokeEnabled())
                {
                    if (value && IsSubstituted())
                    {
                        return;
                    }
                    if (value)
                    {
                        GetDescriptor().BeginPage();
                    }
                     else
                    {
                        GetDescriptor().EndPage();
                    }

                    _isSubset = GetDescriptor().IsPathOpen();
                    _isEmbedded = GetDescriptor().IsClipped();

                    // notify substitution status changing
                    EventHandler handler = _substitutionStatusChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
                else
                {
                    _isSubset = value;
                }

                // Re-reads through the getter, so with a descriptor attached this follows the
                // descriptor's state, not necessarily value. A subset font is always forced to be
                // embedded; IsEmbedded(true) does not touch IsSubset, so the two setters cannot
                // recurse into each other.
                if (IsSubset)
                {
                    if ((GetDescriptor() != null) && GetDescriptor().IsStrokeEnabled())
                    {
						(GetDescriptor() as LayoutState2).gpdu(NativeConverter.fzqp(NativeConverter.fzsu(LayoutState2.gpdx(FontName))));
                    }
                    IsEmbedded = true;
                }
			}
		}

		/// <summary>
		/// Gets a value indicating whether the font can be embedded or subset.
		/// </summary>
		public bool IsAccessible
		{
			get { return _isAccessible; }
		}

		/// <summary>
		/// Gets an object that provides options for processing y fonts.
		/// </summary>
		public IFontOptions FontOptions
		{
			get 
			{
				return GetFontOptions();
			}
		}
        #endregion

        #region Internal properties and methods
        internal IGraphicsContext GetCurrentDescriptor()
		{
			return GetDescriptor();
		}

		/// <summary>
		/// Prefers the font's own program; otherwise falls back to the descriptor's fill pattern,
		/// and returns null when neither exists.
		/// </summary>
		internal IDocumentNode2 GetFontProgramOrDefault()
		{
			if (GetFontProgram() != null)
			{
				return GetFontProgram();
			}
			else if (GetDescriptor() != null && GetDescriptor().GetFillPattern() != null)
			{
				return GetDescriptor().GetFillPattern();
			}
			return null;
		}

		/// <summary>
		/// Without a descriptor this is just FontName; with one, the descriptor's font style string
		/// is used instead.
		/// </summary>
		internal String GetDisplayName()
		{
			if (GetDescriptor() == null)
			{
				return FontName;
			}
			else
			{
				return GetDescriptor().GetFontStyle();
			}
		}

        /// <summary>
        /// Resets all flags before reading the descriptor, so it can be called on a font built by
        /// the other constructor, as FontAbsorber does.
        /// </summary>
        internal void Initialize(IChildCollection pdfDocumentBase, IGraphicsContext textObject)
		{
			_isEmbedded = false;
			_isAccessible = false;
			_substitutionSubscription = false;
			_isSubset = false;
			_pdfDocumentBase = pdfDocumentBase;

			SetDescriptor(textObject);

			if (textObject.GetClipPath() != null)
			{
				_isEmbedded = textObject.IsClipped();
			}

			_fontName = textObject.GetFontName();

			// Fallback for an empty name: the stroke shading alias is used when text is visible
			// and a stroke shading exists, else the fill shading alias. With neither shading, the
			// name stays null or empty.
			if (_fontName == null || _fontName == String.Empty)
			{
                if (textObject.GetFillShading() != null)
                {
                    if (textObject.IsTextVisible() && textObject.GetStrokeShading() != null)
                    {
                        _fontName = textObject.GetStrokeShading().GetAlias();
                    }
                    else
                    {
                        _fontName = textObject.GetFillShading().GetAlias();
                    }
                }
			}

			_isSubset = textObject.IsPathOpen();

			if (_isSubset)
			{
				// dudj rewrites _fontName from the subset name; the styles it produces are then
				// replaced by the value the descriptor reports.
				StreamHeader.dudj(_fontName, out _fontName, out _fontStyles);
				_fontStyles = textObject.__n194fbbe492d7ca9a15bd435a();
			}
			_isAccessible = textObject.IsVisible();

			// The adapter starts with this option true, so the font registers with the descriptor
			// unless the option was cleared earlier on this instance.
			if (FontOptions.NotifyAboutFontEmbeddingError)
			{
				((LayoutState2)textObject).__n07bba9311e5c90914b731de0(this);
			}
			// Set last so that every earlier step writes fields directly instead of routing
			// through the descriptor.
			_substitutionSubscription = true;
		}

		internal Font Clone()
		{
			// MemberwiseClone is shallow: the copy shares the descriptor, font program, handler
			// delegate and the options adapter, whose _font still points to this instance.
			Font font = (Font)MemberwiseClone();
			return font;
		}

		#endregion

		private FontOptionsAdapter GetFontOptions()
		{
			// Created on first access and then reused, so option changes persist for the life of
			// this Font.
			if (_fontOptions == null)
			{
				_fontOptions = new FontOptionsAdapter(this);
			}

			return _fontOptions;
		}

		/// <summary>
		/// Saves font to specified stream.
		/// </summary>
		/// <param name="stream"></param>
		public void Save(Stream stream)
		{
            // Takes the first entry of the program's path data, converts it with ckfi and writes
            // the whole resulting array at the stream's current position.
            byte[] imagingTrueType = AnnotationFactory.ckfi(GetFontProgramOrDefault().GetPath().gice()[0]);
            stream.Write(imagingTrueType, 0, imagingTrueType.Length);
		}

		/// <summary>
		/// Gets text width(in points) computed with specific font size 
		/// </summary>
		/// <param name="str">Text String</param>
		/// <param name="fontSize">Font Size</param>
		/// <returns>Text Width</returns>
		public double MeasureString(String str, float fontSize)
		{
			// The descriptor's measurement wins over the font program's; 0 is returned when the
			// font has neither.
			if (GetCurrentDescriptor() != null)
			{
				return GetCurrentDescriptor().__nf5622ae84d45208896feec46(str, (double)fontSize);
			}
			if (GetFontProgramOrDefault() != null)
			{
				return GetFontProgramOrDefault().GetAttributes().__nf5622ae84d45208896feec46(str, fontSize);
			}
			return 0;
		}

        /// <summary>
        /// False when no document was supplied; true only when the version reported through the
        /// document equals the string from ResourceStrings.
        /// </summary>
        bool IsSubstituted()
        {
            if (_pdfDocumentBase == null)
            {
                return false;
            }
            if (_pdfDocumentBase.__nebdb0b1cb6775c9d79779c4c().__n1dc981119962ea282deba44c().Version.Equals(ResourceStrings.gsqx(644427715)))
            {
                return true;
            }
            return false;
        }

        private sealed class FontOptionsAdapter : IFontOptions
        {
            private readonly Font _font;
            private bool _notifyAboutFontEmbeddingError = true;

            public FontOptionsAdapter(Font font)
            {
                _font = font;
            }

            public bool NotifyAboutFontEmbeddingError
            {
                get { return _notifyAboutFontEmbeddingError; }
                // The value is stored locally and, when a descriptor is attached, also pushed to
                // it so the descriptor's notification setting follows this option.
                set
                {
                    _notifyAboutFontEmbeddingError = value;
                    if (_font.GetDescriptor() != null)
                    {
                        ((LayoutState2)_font.GetDescriptor()).__n4f1fee970c943aaeaabda5d4(value);
                    }
                }
            }
        }

    }
}
