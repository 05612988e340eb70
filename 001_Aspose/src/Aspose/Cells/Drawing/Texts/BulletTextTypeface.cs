namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents a TextTypeface of a bullet.
	/// </summary>
	internal class BulletTextTypeface : TextTypeface
	{
		/// <summary>
		/// Fixed tag. TextTypefaceCollection.Add(TextTypefaceType) has no Bullet case, so it yields
		/// null.
		/// </summary>
		internal override TextTypefaceType Type => TextTypefaceType.Bullet;
	}
}
