/*
 * Holds the data for a texture-kind brush: raw texture bytes, a colour array, bounds and a
 * threshold. The constructors store the data, install a transform and then apply the tiling mode.
 * Colours and bounds are only set through the internal setters.
 */
using System;
using System.Drawing;

internal sealed class GradientBrush : rel, TextureBrushSource, IDocumentSession2, ITypedObject, IDisposable
{
	private Color[] colors;

	private byte[] textureData;

	/// <summary>
	/// Stays at float.MinValue unless the four-argument constructor or the Threshold setter assigns
	/// it.
	/// </summary>
	private float threshold = float.MinValue;

	private RectangleF bounds = RectangleF.Empty;

	public byte[] TextureData
	{
		get
		{
			return textureData;
		}
	}

	internal void SetTextureData(byte[] data)
	{
		textureData = data;
	}

	public float Threshold
	{
		get
		{
			return threshold;
		}
		set
		{
			threshold = value;
		}
	}

	public Color[] Colors
	{
		get
		{
			return colors;
		}
	}

	internal void SetColors(Color[] value)
	{
		colors = value;
	}

	public RectangleF Bounds
	{
		get
		{
			return bounds;
		}
	}

	internal void SetBounds(RectangleF value)
	{
		bounds = value;
	}

	public GradientBrush(byte[] data, PatternTileMode mode)
		: base(BrushKind.Texture)
	{
		SetTextureData(data);
		// A new TransformMatrix3 is installed so the brush always has a matrix; the four-argument
		// constructor then replaces it with the caller's matrix.
		__nfcdd9bdfe245039106118f36(new TransformMatrix3());
		SetOptions(mode);
	}

	public GradientBrush(byte[] data, PatternTileMode mode, float threshold, IMatrix matrix)
		: this(data, mode)
	{
		Threshold = threshold;
		__nfcdd9bdfe245039106118f36(matrix);
	}
}
