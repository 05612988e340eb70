/*
 * Lists the combining marks an equation node can draw over or under its base, from dots and
 * accents to braces and arrows.
 */
namespace Aspose.Cells.Drawing.Equations
{
	/// <summary>
	/// Represents the type of combining character to be displayed.
	/// </summary>
	public enum CombiningCharType
	{
		/// <summary>
		/// Unknown is -1, so DotAbove is 0 and each later member counts up by one.
		/// </summary>
		Unknown = -1,
		DotAbove,
		Diaeresis,
		ThreeDotsAbove,
		CircumflexAccent,
		Caron,
		AcuteAccent,
		GraveAccent,
		Breve,
		Tilde,
		Overline,
		DoubleOverline,
		TopCurlyBracket,
		BottomCurlyBracket,
		LeftArrowAbove,
		RightArrowAbove,
		LeftRightArrowAbove,
		LeftHarpoonAbove,
		RightHarpoonAbove,
		LeftwardsArrow,
		RightwardsArrow,
		LeftRightArrow,
		LeftwardsDoubleArrow,
		RightwardsDoubleArrow,
		LeftRightDoubleArrow
	}
}
