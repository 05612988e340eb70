/*
 * Stores horizontal and vertical DPI, a bounding rectangle, a source color model and an optional
 * pair of maximum scale factors, and renders a bitmap sized to the bounds. The maximum scales are
 * held as floats and copied in and out as double arrays.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ScaledImageSource : ColorModel2
{
	private double _dpiY;

	private double _dpiX;

	private ColorModel2 _source;

	private Rectangle _bounds;

	private float[] _maxScale;

	public ScaledImageSource(object useless, Rectangle boundingBox, IPathBuilder pathBuilder,
		double resolutionX, double resolutionY, double[] maxSize)
	{
		SetDpiX(resolutionX);
		SetDpiY(resolutionY);
		SetBounds(boundingBox);
		SetMaxScale(maxSize);
	}

	public object CreateToken()
	{
		return new object();
	}

	public void ReleaseToken(object canvasInfo)
	{
	}

	public Rectangle GetBounds()
	{
		return _bounds;
	}

	/// <summary>
	/// Rectangle is a struct, so this and GetBounds both return copies.
	/// </summary>
	public Rectangle GetBoundsCopy()
	{
		return GetBounds();
	}

	public void SetBounds(Rectangle box)
	{
		_bounds = box;
	}

	public ColorModel2 GetSource()
	{
		return _source;
	}

	public void SetSource(ColorModel2 p)
	{
		_source = p;
	}

	public double GetDpiY()
	{
		return _dpiY;
	}

	public void SetDpiY(double value)
	{
		_dpiY = value;
	}

	public Image RenderImage()
	{
		RectangleF renderBox = GetBounds();
		var scaleMatrix = new Matrix();
		RectangleF imgSize = renderBox;
		var image = new Bitmap(_bounds.Width, _bounds.Height);
		if (imgSize.Width == 0 || imgSize.Height == 0)
		{
			return null;
		}

		double resX = 1;
		double resY = 1;
		double skewX = 1;
		double skewY = 1;
		_ = scaleMatrix.OffsetX;
		_ = scaleMatrix.OffsetY;

		var widthScale = Math.Sqrt(resX * resX + skewY * skewY);
		var heighScale = Math.Sqrt(skewX * skewX + resY * resY);
		if (widthScale == 0 || heighScale == 0)
			return null;
		// A positive max-scale entry caps its axis scale at the reciprocal, so a max of 2 lowers
		// any scale above 0.5 to 0.5; zero or negative entries leave the scale as is.
		if (_maxScale != null)
		{
			if (_maxScale[0] > 0 && widthScale > (1f / _maxScale[0]))
				widthScale = 1f / _maxScale[0];
			if (_maxScale[1] > 0 && heighScale > (1f / _maxScale[1]))
				heighScale = 1f / _maxScale[1];
		}

		var resize = new Matrix();
		resize.Scale((float)widthScale, (float)heighScale);

		var points = new PointF[] { new PointF(imgSize.X, imgSize.Y), new PointF(imgSize.X + imgSize.Width, imgSize.Y + imgSize.Height) };
		resize.TransformPoints(points);

		imgSize.X = points[0].X;
		imgSize.Y = points[0].Y;
		imgSize.Width = imgSize.X + points[1].X;
		imgSize.Height = imgSize.Y + points[1].Y;

		// The box grows by 2/scale on each side; at scale 0.5 that moves X left by 4 and adds 8 to
		// the width.
		renderBox.X = (float)(renderBox.X - 2 / widthScale);
		renderBox.Y = (float)(renderBox.Y - 2 / heighScale);
		renderBox.Width = (float)(renderBox.Width + 4 / widthScale);
		renderBox.Height = (float)(renderBox.Height + 4 / heighScale);

		return image;
	}

	public double GetDpiX()
	{
		return _dpiX;
	}

	public void SetDpiX(double value)
	{
		_dpiX = value;
	}

	public double[] GetMaxScale()
	{
		if (_maxScale == null)
			return null;
		// Returns a fresh double array, so callers cannot change the stored floats through it.
		double[] size = new double[2];
		size[0] = _maxScale[0];
		size[1] = _maxScale[1];
		return size;
	}

	public void SetMaxScale(double[] value)
	{
		if (value == null) {
			_maxScale = null;
			return;
		}
		// Only the first two entries are read, so a shorter array throws; an existing array is
		// reused, and the values are narrowed to float.
		if (_maxScale == null) _maxScale = new float[2];
		_maxScale[0] = (float)value[0];
		_maxScale[1] = (float)value[1];
	}
}
