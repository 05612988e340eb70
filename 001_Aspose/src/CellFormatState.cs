/*
 * A plain holder of one row's cell format settings. The Has… flags record which groups (alignment,
 * protection, font, border, fill, number format) are set or changed, so readers can skip groups
 * whose flag is false.
 */
using Aspose.Cells;

internal sealed class CellFormatState
{
	internal int RowIndex;

	internal bool HasAlignment;

	internal TextAlignmentType HorizontalAlignment;

	internal TextAlignmentType VerticalAlignment;

	internal int IndentLevel;

	internal bool IsTextWrapped;

	internal int RotationAngle;

	internal bool ShrinkToFit;

	internal bool IsLocked;

	internal bool IsHidden;

	internal bool JustifyDistributed;

	internal bool HasProtection;

	internal short LeftBorder;

	internal short RightBorder;

	internal short TopBorder;

	internal short BottomBorder;

	internal short DiagonalBorder;

	internal short PatternIndex;

	internal TextDirectionType TextDirection;

	internal int FontIndex;

	internal bool HasFont;

	internal bool HasBorder;

	internal bool HasFill;

	internal bool HasNumberFormat;

	internal bool HasAlignmentChange;

	internal bool HasProtectionChange;

	/// <summary>
	/// RowIndex, PatternIndex and FontIndex start at -1, and the five borders start at 0. Cells
	/// default to locked, with vertical alignment Center and horizontal General. TextDirection and
	/// JustifyDistributed keep their type defaults.
	/// </summary>
	internal CellFormatState()
	{
		RowIndex = -1;
		HasAlignment = false;
		LeftBorder = 0;
		RightBorder = 0;
		TopBorder = 0;
		BottomBorder = 0;
		DiagonalBorder = 0;
		PatternIndex = -1;
		HasFont = false;
		HasBorder = false;
		HasFill = false;
		HasNumberFormat = false;
		HasAlignmentChange = false;
		HasProtectionChange = false;
		HorizontalAlignment = TextAlignmentType.General;
		VerticalAlignment = TextAlignmentType.Center;
		IndentLevel = 0;
		IsTextWrapped = false;
		RotationAngle = 0;
		ShrinkToFit = false;
		IsLocked = true;
		IsHidden = false;
		FontIndex = -1;
	}
}
