/*
 * Represents one font as used by the document, pairing its property section with a TransformedFont
 * that supplies metrics, glyph outlines, size, style and matrix. Load reads names, ids, flags,
 * descendant data and code mappings from the section. The constructor that takes a TransformedFont
 * first builds a FontMap section for it, then stamps a computed hash into that section. The Derive
 * methods obtain a resized, restyled or transformed TransformedFont and wrap it through
 * CreateDerived, which reuses the same property section and character list. Characters recorded
 * with AddCharacters accumulate in that shared list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FontInstance : ClipRegion2
{
	/// <summary>
	/// Section the instance was loaded from; derived instances hold this same object, and
	/// UpdateHashCode writes into it.
	/// </summary>
	private ConfigSection properties;

	private ConfigSection descendantFont;

	/// <summary>
	/// Read from PropID.FontInstNum and reported by GetWeight.
	/// </summary>
	private int fontInstanceNumber;

	/// <summary>
	/// Taken from PropID.FontWww when that entry exists; UpdateHashCode replaces it with a value
	/// computed from the descriptor.
	/// </summary>
	private int hashCode;

	private string fontName;

	private string descendantUniqueId;

	private string uniqueId;

	private string[] languages;

	private Dictionary<string, CodeMapping> codeMappings;

	/// <summary>
	/// Distinct character codes in first-seen order; derived instances share this list object.
	/// </summary>
	private List<uint> characters = new List<uint>();

	private TransformedFont transformedFont;

	private FlaggedNode embeddedNode;

	private Matrix transformMatrix;

	private bool hasWidths;

	/// <summary>
	/// Has a value only when the Encoding section holds a FirstChar entry; HasBoldOverride tests
	/// presence, not the stored value.
	/// </summary>
	private bool? boldOverride;

	private bool isEmbeddedSubset;

	internal FontInstance(ConfigSection section)
	{
		properties = section;
		Load(section);
	}

	internal FontInstance(TransformedFont font)
	{
		string name = BuildFontName(font.GetFont(), font.GetDescriptor());
		// The new section wraps a copy of the font at its current size, and Load then reads it
		// like any other section.
		properties = new FontMap(font.CloneAtCurrentSize(), name, null, null, null, null, -1, false);
		Load(properties);
		// Runs after Load, so the computed hash overrides any FontWww value Load read and is
		// written back into the section.
		UpdateHashCode();
		// Replaces the font Load took from the section with the caller's own object.
		transformedFont = font;
	}

	private static string BuildFontName(Font font, StyledFont descriptor)
	{
		return null;
	}

	/// <summary>
	/// Optional entries leave their field at its default when absent, but the FontMatrix entry must
	/// exist because its font is used unconditionally.
	/// </summary>
	private void Load(ConfigSection section)
	{
		fontInstanceNumber = section.GetInt("PropID.FontInstNum");
		fontName = section.TryGetText("PropID.FontName");
		// Falls back to the secondary name key when the primary one is absent.
		if (fontName == null)
		{
			fontName = section.TryGetText("PropID.FontName2");
		}
		if (section.GetEntryByName("PropID.FontWww") != null)
		{
			hashCode = ((FontIdentity)section.GetEntryByName("PropID.FontWww")).GetValue();
		}
		uniqueId = section.GetText("PropID.UniqueID");
		ValueList3 valueList = section.GetList("PropID.Flags");
		if (valueList != null)
		{
			languages = valueList.ToStringArray();
		}
		embeddedNode = (FlaggedNode)section.GetEntryByName("PropID.Embedded");
		if (embeddedNode != null)
		{
			isEmbeddedSubset = embeddedNode.GetIsSealed();
		}
		// Only the first descendant, under key "0", is kept, together with the UniqueID stored on
		// the DescendantFonts node itself.
		ConfigSection descendants = section.GetNode("PropID.DescendantFonts");
		if (descendants != null)
		{
			descendantFont = descendants.GetNode("0");
			descendantUniqueId = descendants.GetText("PropID.UniqueID");
		}
		ConfigSection encoding = section.GetNode("PropID.Encoding");
		if (encoding != null)
		{
			DocumentItem documentItem = encoding.GetEntryByName("PropID.FirstChar");
			if (documentItem != null)
			{
				boldOverride = ((BoolValue)documentItem).GetValue();
			}
		}
		if (section.GetNode("PropID.Widths") != null)
		{
			hasWidths = true;
		}
		// Keys are the entry names, and entries whose value is not a CodeMapping are skipped.
		ConfigSection mappings = section.GetNode("PropID.MapCIDtoGlyphID");
		if (mappings != null)
		{
			codeMappings = new Dictionary<string, CodeMapping>();
			IEnumerator<DocumentItem> enumerator = mappings.GetEntries().GetKeys().GetEnumerator();
			while (enumerator.MoveNext())
			{
				string text = ((NamedKey)enumerator.Current).Name();
				DocumentItem documentItem2 = mappings.GetEntries()[enumerator.Current];
				if (documentItem2 is CodeMapping)
				{
					codeMappings.Add(text, (CodeMapping)documentItem2);
				}
			}
		}
		// Load expects this entry to hold a FontReference2; both the font and its transform come
		// from it.
		transformedFont = ((FontReference2)section.GetEntryByName("FontMatrix")).GetTransformedFont();
		transformMatrix = transformedFont.GetTransform();
	}

	/// <summary>
	/// Sums the hash codes of the descriptor's name and size plus the numeric style; Bold (1) adds
	/// 1, Italic (2) adds 2, and both together add 3. The sum wraps on overflow in the default
	/// unchecked context and is also stored as PropID.FontWww.
	/// </summary>
	private void UpdateHashCode()
	{
		int num = transformedFont.GetDescriptor().FontName().GetHashCode() + transformedFont.GetDescriptor().Size().GetHashCode() + (int)transformedFont.GetDescriptor().Style();
		hashCode = num;
		properties.SetEntryByName("PropID.FontWww", new FontIdentity(hashCode));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetWeight()
	{
		return fontInstanceNumber;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetHashCode2()
	{
		return hashCode;
	}

	/// <summary>
	/// Tries the stored name, then the descriptor's name, then the base font's name, and throws
	/// only when all three are null.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		if (fontName != null)
		{
			return fontName;
		}
		if (transformedFont != null)
		{
			return transformedFont.GetDescriptor().FontName();
		}
		if (BaseFont() != null)
		{
			return BaseFont().Name;
		}
		throw new Exception("Font Name could not be determined.");
	}

	public string GetAlternateName()
	{
		return descendantUniqueId;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetUniqueId()
	{
		return uniqueId;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string[] GetLanguages()
	{
		return languages;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Dictionary<string, CodeMapping> GetCodeMappings()
	{
		return codeMappings;
	}

	public FlaggedNode GetExtraData()
	{
		return embeddedNode;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override StyledFont GetDescriptor()
	{
		return transformedFont.GetDescriptor();
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override void Descriptor(StyledFont descriptor)
	{
		transformedFont.SetDescriptor(descriptor);
	}

	internal void SetDescriptor(StyledFont descriptor)
	{
		transformedFont.SetDescriptor(descriptor);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Font BaseFont()
	{
		return transformedFont.GetFont();
	}

	internal TransformedFont GetFontHandle()
	{
		return transformedFont;
	}

	internal ConfigSection GetBaseDictionary()
	{
		return properties;
	}

	public Dictionary<string, object> GetProperties()
	{
		return properties.ToDictionary();
	}

	/// <summary>
	/// True only when a PropID.Flags entry exists and reads as a non-zero integer.
	/// </summary>
	public bool IsEmbedded()
	{
		if (properties.GetEntryByName("PropID.Flags") != null && properties.GetInt("PropID.Flags") != 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes into the shared section, so every instance holding it sees the new PropID.Flags value
	/// of 2 or 0.
	/// </summary>
	public void SetBold(bool bold)
	{
		if (bold)
		{
			properties.SetEntryByName("PropID.Flags", new IntegerValue(2));
		}
		else
		{
			properties.SetEntryByName("PropID.Flags", new IntegerValue(0));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Matrix TransformMatrix()
	{
		return transformMatrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override float FontSize()
	{
		return transformedFont.GetVerticalScale();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FontStyle FontStyleValue()
	{
		return transformedFont.GetDescriptor().Style();
	}

	/// <summary>
	/// Each Derive overload builds a new TransformedFont from the current one and wraps it through
	/// CreateDerived.
	/// </summary>
	public override ClipRegion2 Derive(float size)
	{
		TransformedFont font = transformedFont.WithSize(size);
		return CreateDerived(font, size);
	}

	public override ClipRegion2 Derive(FontStyle style)
	{
		TransformedFont font = transformedFont.WithStyle(style);
		return CreateDerived(font, -1f);
	}

	public override ClipRegion2 Derive(float size, FontStyle style)
	{
		TransformedFont font = transformedFont.WithSizeAndStyle(size, style);
		return CreateDerived(font, -1f);
	}

	public override ClipRegion2 Derive(Matrix matrix)
	{
		TransformedFont font = transformedFont.WithTransform(matrix);
		return CreateDerived(font, transformedFont.GetVerticalScale());
	}

	public override float MeasureCharacter(char c)
	{
		return transformedFont.GetCharWidth(c);
	}

	public override GraphicsPath GetCharacterPath(char c, float x, float y)
	{
		return transformedFont.CreateGlyphPath(c, x, y);
	}

	/// <summary>
	/// Returns the UniqueID found inside the Encoding entry, or null when either one is missing;
	/// that entry must be a ConfigSection.
	/// </summary>
	public string GetOriginalName()
	{
		DocumentItem documentItem = properties.GetEntryByName("PropID.Encoding");
		if (documentItem != null)
		{
			string text = ((ConfigSection)documentItem).GetText("PropID.UniqueID");
			if (text != null)
			{
				return text;
			}
		}
		return null;
	}

	public override ClipRegion2 DeriveWithOriginalSize()
	{
		TransformedFont font = transformedFont.CloneAtCurrentSize();
		return CreateDerived(font, transformedFont.GetVerticalScale());
	}

	internal void AddCharacters(string text)
	{
		string text2 = text;
		for (int i = 0; i < text2.Length; i++)
		{
			char c = text2[i];
			AddCharacter(c);
		}
	}

	/// <summary>
	/// Widens the char to uint and appends it only if absent, so AddCharacters("abca") leaves [97,
	/// 98, 99].
	/// </summary>
	internal void AddCharacter(char c)
	{
		uint item = c;
		if (!characters.Contains(item))
		{
			characters.Add(item);
		}
	}

	/// <summary>
	/// Returns the live list, shared with derived instances, so callers see later additions from
	/// any of them.
	/// </summary>
	internal List<uint> GetCharacters()
	{
		return characters;
	}

	internal ConfigSection GetFallback()
	{
		return descendantFont;
	}

	internal bool IsSynthetic()
	{
		return hasWidths;
	}

	internal bool HasBoldOverride()
	{
		return boldOverride.HasValue;
	}

	public bool IsEmbeddedSubset()
	{
		return isEmbeddedSubset;
	}

	/// <summary>
	/// Reloads every field from the same section, swaps in the given font, shares this instance's
	/// character list and recomputes the hash, which is also written into the shared section.
	/// </summary>
	private FontInstance CreateDerived(TransformedFont font, float size)
	{
		FontInstance obj = new FontInstance(properties)
		{
			transformedFont = font
		};
		obj.characters = characters;
		obj.UpdateHashCode();
		return obj;
	}
}
