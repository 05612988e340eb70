/// <summary>
/// Holds one format record's settings and presence flags, and compares two records by type id, five
/// border values, Pattern and Shading only.
/// </summary>
internal sealed class FormatState
{
	internal int Index;
	internal bool IsLocked;
	internal AlignmentSettings2 Pattern;
	internal FontFamilyInfo Shading;
	internal int Top;
	internal int Left;
	internal int Bottom;
	internal int Right;
	internal int Diagonal;
	internal int Level;
	internal bool IsHidden;
	internal int TypeId;
	internal bool HasBorder;
	internal bool HasFill;
	internal bool HasNumberFormat;
	internal bool HasAlignment;
	internal bool HasProtection;
	internal bool HasFont;
	internal Aspose.Cells.Style CellStyle;
	internal ScanState Formatter;
	internal bool IsDirty;

	internal FormatState()
	{
		// -1 marks TypeId, Index and Level as unset; IsHidden, CellStyle, Formatter and IsDirty
		// keep their language defaults.
		TypeId = -1;
		Index = -1;
		IsLocked = false;
		Pattern = null;
		Shading = null;
		Top = 0;
		Left = 0;
		Bottom = 0;
		Right = 0;
		Diagonal = 0;
		Level = -1;
		HasBorder = false;
		HasFill = false;
		HasNumberFormat = false;
		HasAlignment = false;
		HasProtection = false;
		HasFont = false;
	}

	/// <summary>
	/// that must be non-null. Index, the flags, Level, CellStyle and Formatter are ignored, so
	/// records differing only there still match.
	/// </summary>
	internal bool MatchesState(FormatState that)
	{
		if (TypeId != that.TypeId)
		{
			return false;
		}

		if (Top == that.Top && Left == that.Left && Bottom == that.Bottom && Right == that.Right &&
			Diagonal == that.Diagonal)
		{
			// Two null references match and null against non-null does not; two objects are
			// compared with ContentEquals here, and Shading below the same way with Matches.
			if (Pattern == null)
			{
				if (that.Pattern != null)
				{
					return false;
				}
			}
			else
			{
				if (that.Pattern == null)
				{
					return false;
				}
				else if (!Pattern.ContentEquals(that.Pattern))
				{
					return false;
				}
			}

			if (Shading == null)
			{
				if (that.Shading != null)
				{
					return false;
				}
			}
			else
			{
				if (that.Shading == null)
				{
					return false;
				}
				else if (!Shading.Matches(that.Shading))
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}
}
