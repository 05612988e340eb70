namespace DraneZo.LogicalStructure;

using SelneNo;
using DraneZo.Operators;
using System.IO;
using DraneZo.Tagged;


/// <summary>
/// Standard illustration logical element.
/// </summary>
public abstract class IllustrationElement : StructureElement, IAdjustPosition
{
	/// <summary>
	/// Define image by source path.
	/// </summary>
	/// <param name="imageSrc">Path to image.</param>
	/// <param name="imageResolution">Resulted image resolution in Dpi. Default value is 300 Dpi.</param>
	public virtual void SetImage(string imageSrc, double imageResolution = 300d)
	{
		// Passes null width and height so the placed image is sized from the resolution alone.
		LogicalStructureHelpers.SetMcrAttributes(this, imageSrc, imageResolution, null, null);
	}

	#region IAdjustPosition

	/// <summary>
	/// Changing position of tagged element relatively to new settings.
	/// </summary>
	/// <param name="positionSettings">Positioning settings.</param>
	public void AdjustPosition(PositionSettings positionSettings)
	{
		LogicalStructureHelpers.SetMcrPosition(this, positionSettings);
	}

	#endregion

    /// <summary>
    /// Sizes the image by explicit width and height instead of a resolution; the resolution
    /// argument is passed as null so the two ways of sizing are never set together.
    /// </summary>
    public virtual void SetImage(string imageSrc, double imageWidth, double imageHeight)
    {
        LogicalStructureHelpers.SetMcrAttributes(this, imageSrc, null, imageWidth, imageHeight);
    }
}
