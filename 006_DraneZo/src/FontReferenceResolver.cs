/// <summary>
/// Resolves text to a font by a fixed font name. It looks the name up in the font cache, loads the
/// face from the container's children, and succeeds only if the face supports the text. Standard
/// Type1 faces become standard fonts through their name record, and other faces are created by
/// FontFactory with the caller's cache and embed flags, after which the text is resolved into a
/// node. TryLoadFont retries once with a substitute font when the first face does not support the
/// text. TryLoadFontWithEncoding does not retry, but it passes a ready state on to resolution.
/// </summary>
internal sealed class FontReferenceResolver : FontSourceBase
{
	private string fontName;

	public FontReferenceResolver(IElementStyle2 style)
	{
		// The stored name is the string form of the style's GetColor value.
		fontName = style.GetColor().ToString();
	}

	public FontReferenceResolver(string fontName)
	{
		this.fontName = fontName;
	}

	public override bool TryLoadFont(string text, IPdfContainer container, ResourceContext resources, bool useCache, bool embed, out ITextNode node, out IElementStyle2 font, out string fontKey)
	{
		FontFactory factory = FontFactory.GetInstance(container);
		// Outputs are cleared first, so every false return leaves them null.
		font = null;
		fontKey = null;
		node = null;
		FontInfo info = FontCache2.GetInstance().FindFont(fontName);
		if (info != null)
		{
			IFontFace2 face = FontLoader.LoadFace(container.GetChildren(), info);
			bool supported = FontMatcher.Supports(face, text);
			bool retried = false;
			if (!supported)
			{
				// If no substitute is found, face still holds the unsupported original and retried
				// stays false, so the check below fails.
				info = FontCache2.GetInstance().FindSubstituteFont(fontName, false);
				if (info != null)
				{
					face = FontLoader.LoadFace(container.GetChildren(), info);
					retried = true;
				}
			}
			// Succeeds when the first face fits, or when a substitute was loaded and fits. For
			// example, if the first face fails and the substitute fits, the font is built from the
			// substitute.
			if ((supported || (retried && FontMatcher.Supports(face, text))) == true)
			{
				if (NameResolver.IsStandardFont(face.GetFullName()) && face.GetFontKind() == FontProgramType.Type1)
				{
					NameResolver.GetStandardFontRecord(face.GetFullName(), out var record);
					font = factory.CreateStandardFont(container, record, out fontKey);
				}
				else
				{
					font = factory.CreateFont(container, face, useCache, embed, out fontKey);
				}
				font.TryResolve(text, out node, null);
				// Fonts that report IsBlock are not registered with FontMatcher, even when caching
				// is on.
				if (useCache && !font.IsBlock())
				{
					FontMatcher.Register(font);
				}
				return true;
			}
		}
		return false;
	}

	public override bool TryLoadFontWithEncoding(string text, IPdfContainer container, ResourceContext resources, bool useCache, bool embed, IReadyState state, out ITextNode node, out IElementStyle2 font, out string fontKey)
	{
		FontFactory factory = FontFactory.GetInstance(container);
		font = null;
		fontKey = null;
		node = null;
		FontInfo info = FontCache2.GetInstance().FindFont(fontName);
		if (info != null)
		{
			IFontFace2 face = FontLoader.LoadFace(container.GetChildren(), info);
			// There is no substitute fallback here, so an unsupported face ends the attempt.
			if (FontMatcher.Supports(face, text) == true)
			{
				if (NameResolver.IsStandardFont(face.GetFullName()) && face.GetFontKind() == FontProgramType.Type1)
				{
					NameResolver.GetStandardFontRecord(face.GetFullName(), out var record);
					font = factory.CreateStandardFont(container, record, out fontKey);
				}
				else
				{
					font = factory.CreateFont(container, face, useCache, embed, out fontKey);
				}
				font.TryResolve(text, out node, state);
				if (useCache && !font.IsBlock())
				{
					FontMatcher.Register(font);
				}
				return true;
			}
		}
		return false;
	}
}
