/*
 * Base for merging two fonts of the same concrete type T. It stores the primary and secondary
 * fonts and builds a type-specific FontMerger3 on first use through the subclass's CreateMerger.
 * Each of the three MergeFonts overloads passes its subsets and name unchanged to that single
 * merger. Subclasses supply fontTypes, which both type queries return and whose first entry
 * ValidateFonts checks. ValidateFonts throws a FontMergeException when either font is not a T or
 * when the given type differs.
 */
using Aspose.Font;
using Aspose.Font.Common_FontMerger;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;

using System;
using System.Collections.Generic;

internal abstract class FontMergerBase<T> : FontCharactersMerger where T : Font
{
	/// <summary>
	/// This class never assigns this field, and ValidateFonts reads element 0, so it must hold at
	/// least one entry before validation runs.
	/// </summary>
	protected FontType[] fontTypes;

	private FontMerger3<T> merger;

	protected T primary;

	protected T secondary;

	public override Font PrimaryFont => primary;

	public override Font SecondaryFont => secondary;

	public FontMergerBase(T primaryFont, T secondaryFont)
	{
		primary = primaryFont;
		secondary = secondaryFont;
	}

	/// <summary>
	/// Lazy initialization of the merger
	/// </summary>
	/// <returns></returns>
	private FontMerger3<T> GetMerger()
	{
		// The merger is created once and then reused by every MergeFonts overload on this
		// instance.
		if (merger == null)
		{
			merger = CreateMerger();
		}
		return merger;
	}

	public override Font MergeFonts(GlyphId[] primaryFontSubset, GlyphId[] secondaryFontSubset, string mergedFontName)
	{
		return GetMerger().MergeFonts(primaryFontSubset, secondaryFontSubset, mergedFontName);
	}

	public override Font MergeFonts(uint[] primaryFontSubset, uint[] secondaryFontSubset, string mergedFontName)
	{
		return GetMerger().MergeFonts(primaryFontSubset, secondaryFontSubset, mergedFontName);
	}

	public override Font MergeFonts(IDictionary<uint, GlyphId> primaryFontSubset, IDictionary<uint, GlyphId> secondaryFontSubset, string mergedFontName)
	{
		return GetMerger().MergeFonts(primaryFontSubset, secondaryFontSubset, mergedFontName);
	}

	internal override FontType[] GetFontTypes()
	{
		// Returns the same array as GetSupportedTypes.
		return fontTypes;
	}

	internal override FontType[] GetSupportedTypes()
	{
		return fontTypes;
	}

	protected void ValidateFonts(Font fontToCheckOne, Font fontToCheckTwo, FontType fontTypeToCheck)
	{
		// The first font is checked first, so when both are wrong only its name appears in the
		// message.
		if (!(fontToCheckOne is T))
		{
			throw ExceptionFactory.CreateException(typeof(FontMergeException), MessageFormatter.Create(ResourceKeys.BadFontToMerge.GetCode(), ResourceKeys.BadFontToMerge.GetText(), new object[1] { fontToCheckOne.FontName }));
		}
		if (!(fontToCheckTwo is T))
		{
			throw ExceptionFactory.CreateException(typeof(FontMergeException), MessageFormatter.Create(ResourceKeys.BadFontToMerge.GetCode(), ResourceKeys.BadFontToMerge.GetText(), new object[1] { fontToCheckTwo.FontName }));
		}
		// Only the first entry is compared; any later entries in fontTypes are ignored here.
		if (fontTypeToCheck != fontTypes[0])
		{
			throw ExceptionFactory.CreateException(typeof(FontMergeException), MessageFormatter.Create(ResourceKeys.UnsupportedFontType.GetCode(), ResourceKeys.UnsupportedFontType.GetText(), new object[1] { fontTypeToCheck.ToString() }));
		}
	}

	protected abstract FontMerger3<T> CreateMerger();
}
