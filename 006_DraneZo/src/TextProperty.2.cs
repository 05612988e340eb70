/*
 * Text layout property identifiers numbered explicitly and contiguously from X 0 to
 * LineHeightCorrection 42, giving 43 members.
 */
using System.Drawing;

internal enum TextProperty
{
	/// <summary>
	/// Explicit values keep each identifier fixed if members are reordered; a new member needs the
	/// next free number, 43.
	/// </summary>
	X = 0,
	Y = 1,
	LeftMargin = 2,
	FirstLineLeftMargin = 3,
	RightMargin = 4,
	TopMargin = 5,
	BottomMargin = 6,
	Width = 7,
	Height = 8,
	FontFace = 9,
	FontSize = 10,
	FontStyle = 11,
	HorizontalAlignment = 12,
	VerticalAlignment = 13,
	LineInterval = 14,
	TabPosition = 15,
	ListNumberPosition = 16,
	ListTextPosition = 17,
	ListLevel = 18,
	ListStartAt = 19,
	ListStyleName = 20,
	ListNumberFormat = 21,
	Color = 22,
	CellSpacing = 23,
	Font = 24,
	ZId = 25,
	TabsPositions = 26,
	FirstLineHeight = 27,
	Superscript = 28,
	WordSpacing = 29,
	LetterSpacing = 30,
	ElementID = 31,
	Invisible = 32,
	YScale = 33,
	LayerId = 34,
	LayerAngle = 35,
	OverflowHeight = 36,
	ShiftY = 37,
	CorrectionY = 38,
	BaseLine = 39,
	Highlight = 40,
	Right = 41,
	LineHeightCorrection = 42
   }
