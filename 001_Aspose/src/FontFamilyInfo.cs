/*
 * Carries a style's locked and formula-hidden flags, defaulting to locked and not hidden.
 * FromStyle returns null unless the style or its parent has protection applied, and in that case
 * copies both flags from the style itself.
 */
using Aspose.Cells;

internal sealed class FontFamilyInfo
{
	internal bool IsLocked;
	internal bool IsFormulaHidden;

	internal FontFamilyInfo()
	{
		IsLocked = true;
		IsFormulaHidden = false;
	}

	internal bool IsSameAs(FontFamilyInfo other)
	{
		return IsLocked == other.IsLocked && IsFormulaHidden == other.IsFormulaHidden;
	}

	internal void ApplyTo(Style style)
	{
		style.IsLocked = IsLocked;
		style.IsFormulaHidden = IsFormulaHidden;
	}

	internal static FontFamilyInfo FromStyle(Style style)
	{
		if (!style.IsProtectionApplied)
		{
			Style parent = style.ParentStyle;
			if (parent == null || !parent.IsProtectionApplied)
			{
				return null;
			}
		}
		return new FontFamilyInfo { IsLocked = style.IsLocked, IsFormulaHidden = style.IsFormulaHidden };
	}
}
