/*
 * Two enums for text, one for how a bullet size is given and one for the typeface categories Latin
 * through Bullet, both numbered from 0.
 */
namespace Aspose.Cells.Drawing.Texts
{
	#region class interface
	#endregion

	#region class normal
	internal enum BulletSizeType
	{
		Percentage,
		Points,
		FollowText,
		None
	}
	internal enum TextTypefaceType
	{
		Latin,
		EastAsian,
		ComplexScript,
		Symbol,
		Bullet
	}
	#endregion

}
