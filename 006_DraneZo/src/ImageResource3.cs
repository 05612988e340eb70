using System;
using System.Drawing;

/// <summary>
/// A texture fill built from image bytes, with an optional palette, opacity and bounds.
/// </summary>
internal sealed class ImageResource3 : ElementBase7, IRasterImage, IDocumentState, IPaint, IDisposable {
	private Color[] palette;

	private byte[] data;

	/// <summary>
	/// float.MinValue marks an opacity that has not been set. Only the four-argument constructor
	/// assigns a real value.
	/// </summary>
	private float opacity = float.MinValue;

	private RectangleF bounds = RectangleF.Empty;

	public ImageResource3(byte[] data, TileMode tileMode)
		: base(FillKind.Texture) {
		// The region defaults to an identity transform and is replaced when the four-argument
		// constructor runs.
		SetData(data);
		SetRegion(new TransformMatrix());
		SetLayout(tileMode);
	}

	public ImageResource3(byte[] data, TileMode tileMode, float opacity, IPathBuilder4 region)
		: this(data, tileMode) {
		SetOpacity(opacity);
		SetRegion(region);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public byte[] GetData() {
		return data;
	}

	/// <summary>
	/// The byte array is stored as given, so later changes by the caller show through.
	/// </summary>
	internal void SetData(byte[] value) {
		data = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float GetOpacity() {
		return opacity;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOpacity(float value) {
		opacity = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Color[] GetPalette() {
		return palette;
	}

	internal void SetColorTable(Color[] value) {
		palette = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public RectangleF GetBounds() {
		return bounds;
	}

	internal void SetBounds(RectangleF value) {
		bounds = value;
	}
}
