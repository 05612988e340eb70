/*
 * Renders a triangle-mesh shading read from a bit stream, where each record is a flag, a point and
 * a color packed into fixed-width fields. Raster contexts go through RenderPolygonPatches, which
 * paints every triangle into a supersampled bitmap and returns it as an image brush; other
 * contexts get one gradient brush per triangle. Points are scaled through the first four decode
 * entries and colors through the pairs after them, then converted to RGB. Both renderers rewind
 * the reader and refill the static ShadingBase.sharedResult, so a returned result is cleared by
 * the next render call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed partial class MeshGradientRenderer : ShadingBase
{
	public MeshGradientRenderer(ShadingResources resources, object[] arguments, object source, ShadingBounds bounds, int bitsPerCoordinate, int bitsPerComponent, int bitsPerFlag, List<double> decode, ShadingObject shading, ColorSpaceBase space, BitStreamReader reader) : base(resources, arguments, source, bounds, null, shading, space)
	{
		// Converter that ReadColor uses to turn decoded components into RGB.
		meshSolver = new ColorSpaceConverter();
		// Each width must be 1 to 32 bits. Zero is rejected here and negative or larger values by
		// the range checks below, so BitsToUInt always fits its result in a uint.
		if (bitsPerCoordinate == 0)
		{
			throw new ArgumentNullException("bitsPerCoordinate");
		}
		if (bitsPerComponent == 0)
		{
			throw new ArgumentNullException("bitsPerComponent");
		}
		if (bitsPerFlag == 0)
		{
			throw new ArgumentNullException("bitsPerFlag");
		}
		if (bitsPerCoordinate < 0 || bitsPerCoordinate > 32)
		{
			throw new ArgumentOutOfRangeException("bitsPerCoordinate");
		}
		if (bitsPerComponent < 0 || bitsPerComponent > 32)
		{
			throw new ArgumentOutOfRangeException("bitsPerComponent");
		}
		if (bitsPerFlag < 0 || bitsPerFlag > 32)
		{
			throw new ArgumentOutOfRangeException("bitsPerFlag");
		}
		// Layout: entries 0-3 are the x and y ranges, and each color component then takes the next
		// pair.
		if (decode == null)
		{
			throw new ArgumentNullException("decode");
		}
		coordinateBits = bitsPerCoordinate;
		colorBits = bitsPerComponent;
		flagBits = bitsPerFlag;
		controlValues = decode;
		bitReader = reader;
		// This is null when the base's colorSpace is not a ColorSpace. ReadColor reads its
		// component count, so colors can only be decoded when it is set.
		interpolationSpace = colorSpace as ColorSpace;
	}

	private long GetMaxCoordinate()
	{
		// Zero marks the cache as empty. Since 2^bits is at least 2, the value is computed only
		// once. With 32 bits it is 4294967296, which fits in a long.
		if (maxCoordinateCache == 0L)
		{
			maxCoordinateCache = Convert.ToInt64(Math.Pow(2d, (double)coordinateBits));
		}
		return maxCoordinateCache;
	}

	private int GetXMin()
	{
		// Convert.ToInt32 rounds to the nearest integer with ties to even, so 10.5 becomes 10 and
		// 11.5 becomes 12.
		return Convert.ToInt32(controlValues[0]);
	}

	private int GetXMax()
	{
		return Convert.ToInt32(controlValues[1]);
	}

	private int GetYMin()
	{
		return Convert.ToInt32(controlValues[2]);
	}

	private int GetYMax()
	{
		return Convert.ToInt32(controlValues[3]);
	}

	public static uint BitsToUInt(bool[] bits)
	{
		// Reads the bits most significant first: {true, false, true} gives 4 + 1 = 5.
		uint value = 0u;
		for (int index = 0; index < bits.Length; index++)
		{
			if (bits[index])
			{
				value |= 1u << bits.Length - 1 - index;
			}
		}
		return value;
	}

	/// <summary>
	/// Reads one colorBits-wide value per component of the interpolation space and maps it onto
	/// that component's decode range, which follows the four coordinate entries.
	/// </summary>
	private Color ReadColor()
	{
		int index;
		double[] components;
		RgbColor rgb;
		int count = interpolationSpace.GetComponentCount();
		components = new double[count];
		// One buffer is reused for every component; each ReadBits call fills all colorBits
		// entries.
		bool[] bits = new bool[colorBits];
		for (index = 0; index < count; index++)
		{
			bitReader.ReadBits(bits);
			components[index] = BitsToUInt(bits);
			// Example with 8 bits and range 0..1: raw 255 gives 0 + 255 * 1 / 255 = 1.0, and raw 0
			// gives 0.
			components[index] = controlValues[4 + 2 * index] + components[index] * (controlValues[5 + 2 * index] - controlValues[4 + 2 * index]) / (Math.Pow(2d, (double)colorBits) - 1d);
		}
		ColorValue value = ColorValueFactory.Create(components, interpolationSpace);
		rgb = (RgbColor)meshSolver.ConvertToRgb(value, interpolationSpace);
		// The RGB channels are taken as 0..1, scaled to 0..255 and rounded. Color.FromArgb throws
		// if a result falls outside that range.
		return Color.FromArgb(Convert.ToInt32(rgb.GetRed() * 255d), Convert.ToInt32(rgb.GetGreen() * 255d), Convert.ToInt32(rgb.GetBlue() * 255d));
	}

	/// <summary>
	/// Maps a raw coordinate linearly onto min..max; with 8 bits, value 255 on 0..100 gives
	/// 100*255/255 = 100.
	/// </summary>
	private float Interpolate(uint value, float min, float max)
	{
		return min + value * (max - min) / (GetMaxCoordinate() - 1L);
	}

	private PointF ReadPoint()
	{
		// X and Y each use coordinateBits bits, X first, mapped through decode entries 0-1 and
		// 2-3.
		bool[] bits = new bool[coordinateBits];
		PointF point = default(PointF);
		bitReader.ReadBits(bits);
		point.X = Interpolate(BitsToUInt(bits), (float)controlValues[0], (float)controlValues[1]);
		bitReader.ReadBits(bits);
		point.Y = Interpolate(BitsToUInt(bits), (float)controlValues[2], (float)controlValues[3]);
		return point;
	}

	public override RenderResult RenderMesh(RenderContext context, bool flag)
	{
		if (context.GetRenderMode() == RenderMode.Raster)
		{
			return RenderPolygonPatches(context, flag);
		}
		// Non-raster path: one PathGradientBrush per triangle, each paired with a clip path
		// covering the whole context.
		transform = CreateRenderTransform(context, flag);
		ShadingBase.sharedResult.Clear();
		PointF[] points;
		Color[] colors;
		PathGradientBrush brush;
		PathBuilder boundsPath = PathBuilderFactory.Create(context.GetRenderMode());
		boundsPath.MoveTo(GetXMin(), GetYMin());
		boundsPath.LineTo(GetXMin(), GetYMax());
		boundsPath.LineTo(GetXMax(), GetYMax());
		boundsPath.LineTo(GetXMax(), GetYMin());
		// Rewinds so each render decodes the mesh from the start. The points and colors arrays
		// persist across iterations because flags 1 and 2 reuse the previous triangle's vertices.
		bitReader.Position = 0L;
		points = new PointF[3];
		colors = new Color[3];
		while (bitReader.Position != bitReader.Length)
		{
			PathBuilder clipPath;
			bool[] flagValue = new bool[flagBits];
			bitReader.ReadBits(flagValue);
			GraphicsPath path;
			uint edgeFlag = BitsToUInt(flagValue);
			// Flag 0 starts a new triangle with three fresh vertices. The flags in front of the
			// second and third vertices are read only to advance the stream.
			if (edgeFlag == 0u)
			{
				points[0] = ReadPoint();
				colors[0] = ReadColor();
				bitReader.ReadBits(flagValue);
				points[1] = ReadPoint();
				colors[1] = ReadColor();
				bitReader.ReadBits(flagValue);
				points[2] = ReadPoint();
				colors[2] = ReadColor();
			}
			else if (edgeFlag == 1u)
			{
				// Flag 1 shares the previous edge from vertex 1 to vertex 2: triangle A,B,C
				// followed by new vertex D gives B,C,D.
				points[0] = points[1];
				colors[0] = colors[1];
				points[1] = points[2];
				colors[1] = colors[2];
				points[2] = ReadPoint();
				colors[2] = ReadColor();
			}
			else if (edgeFlag == 2u)
			{
				// Flag 2 keeps vertex 0 and the last vertex: A,B,C followed by D gives A,C,D.
				points[1] = points[2];
				colors[1] = colors[2];
				points[2] = ReadPoint();
				colors[2] = ReadColor();
			}
			else
			{
				// Any flag value above 2 aborts the whole render.
				throw new Exception("Unknown flag " + edgeFlag);
			}
			path = new GraphicsPath();
			path.AddLine(points[0], points[1]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[0]);
			brush = null;
			try
			{
				// A failed construction is logged and that triangle is skipped, so the render
				// itself does not fail.
				brush = new PathGradientBrush(path);
			}
			catch (Exception ex)
			{
				ErrorLog.Write(ex);
			}
			path.Dispose();
			if (brush != null)
			{
				// The center takes the first vertex color, unlike the raster path, which averages
				// all three.
				brush.CenterColor = colors[0];
				brush.SurroundColors = new Color[] { colors[0], colors[1], colors[2] };
				boundsPath.Transform(transform);
				// Brush coordinates are in mesh space; the render transform maps them to the
				// device.
				brush.Transform = (Matrix)transform.GetNativeObject();
				clipPath = PathBuilderFactory.Create(context.GetRenderMode());
				// The clip covers the whole context rectangle, and items are added as clip and
				// brush pairs.
				clipPath.MoveTo(0f, 0f);
				clipPath.LineTo(0f, context.Height());
				clipPath.LineTo(context.Width(), context.Height());
				clipPath.LineTo(context.Width(), 0f);
				ShadingBase.sharedResult.Items.Add(clipPath.GetNativeObject());
				ShadingBase.sharedResult.Items.Add(brush);
			}
		}
		return ShadingBase.sharedResult;
	}

	public RenderResult RenderPolygonPatches(RenderContext context, bool flag)
	{
		List<Color[]> colors;
		List<PointF[]> triangles;
		int index;
		Graphics graphics;
		// Supersampling factor: the bitmap is drawn at five times device resolution, and the brush
		// transform scales it back by 1/5.
		float scale = 5f;
		// Works on a clone of the current graphics transform, so the translate and scale below
		// leave the context untouched.
		transform = context.GetGraphicsState().GetTransform().CreateShallowCopy();
		ShadingBase.sharedResult.Clear();
		PathGradientBrush brush;
		PathBuilder clipPath;
		TransformMatrix matrix = ((TransformMatrix)transform.GetNativeObject()).Clone();
		bool[] flagValue;
		ImagePatternBrush imageBrush;
		GraphicsPath path;
		MemoryStream stream;
		RectangleF area = RectangleF.Empty;
		// One entry per record, with colors kept parallel to triangles by index.
		triangles = new List<PointF[]>();
		colors = new List<Color[]>();
		bitReader.Position = 0L;
		Bitmap bitmap;
		while (bitReader.Position != bitReader.Length)
		{
			flagValue = new bool[flagBits];
			bitReader.ReadBits(flagValue);
			triangles.Add(new PointF[3]);
			colors.Add(new Color[3]);
			PointF[] corners;
			RectangleF extent;
			uint edgeFlag = BitsToUInt(flagValue);
			// Count is checked after the Add, so a first record with flag 1 or 2 finds no earlier
			// triangle and throws.
			if ((edgeFlag == 1u || edgeFlag == 2u) && triangles.Count < 2)
			{
				throw new Exception("No previous triangle for flag " + edgeFlag);
			}
			switch (edgeFlag)
			{
				case 0:
					triangles[triangles.Count - 1][0] = ReadPoint();
					colors[colors.Count - 1][0] = ReadColor();
					bitReader.ReadBits(flagValue);
					triangles[triangles.Count - 1][1] = ReadPoint();
					colors[colors.Count - 1][1] = ReadColor();
					bitReader.ReadBits(flagValue);
					triangles[triangles.Count - 1][2] = ReadPoint();
					colors[colors.Count - 1][2] = ReadColor();
					break;
				case 1:
					// Flag 1 reuses the previous triangle's vertices 1 and 2 as vertices 0 and 1.
					triangles[triangles.Count - 1][0] = triangles[triangles.Count - 2][1];
					colors[colors.Count - 1][0] = colors[colors.Count - 2][1];
					triangles[triangles.Count - 1][1] = triangles[triangles.Count - 2][2];
					colors[colors.Count - 1][1] = colors[colors.Count - 2][2];
					triangles[triangles.Count - 1][2] = ReadPoint();
					colors[colors.Count - 1][2] = ReadColor();
					break;
				case 2:
					// Flag 2 reuses the previous vertices 0 and 2: A,B,C followed by D gives
					// A,C,D.
					triangles[triangles.Count - 1][0] = triangles[triangles.Count - 2][0];
					colors[colors.Count - 1][0] = colors[colors.Count - 2][0];
					triangles[triangles.Count - 1][1] = triangles[triangles.Count - 2][2];
					colors[colors.Count - 1][1] = colors[colors.Count - 2][2];
					triangles[triangles.Count - 1][2] = ReadPoint();
					colors[colors.Count - 1][2] = ReadColor();
					break;
				default:
					throw new Exception("Unknown flag " + edgeFlag);
			}
			// Bounds are measured on a transformed copy, so the stored triangle stays in mesh
			// space until the drawing loop.
			corners = (PointF[])triangles[triangles.Count - 1].Clone();
			matrix.TransformPoints(corners);
			extent = GetBounds(corners);
			// RectangleF.Empty marks that no triangle has been measured yet; each later extent is
			// unioned into the total.
			area = area == RectangleF.Empty ? extent : RectangleF.Union(area, extent);
		}
		// Only the part inside the context is rasterized. An empty or off-screen mesh returns the
		// cleared result with no items.
		area.Intersect(new RectangleF(0f, 0f, (float)context.Width(), (float)context.Height()));
		if (area.Width <= 0f || area.Height <= 0f)
		{
			return ShadingBase.sharedResult;
		}
		imageBrush = null;
		// Both steps are appended after the device transform: the area's corner moves to the
		// origin, then everything is scaled. Example: an area at (20,30) sized 10x4 gives a 50x20
		// bitmap, and device point (30,34) lands at (50,20).
		matrix.Translate(-area.Left, -area.Top, MatrixOrder.Append);
		matrix.Scale(scale, scale, MatrixOrder.Append);
		bitmap = new Bitmap((int)Math.Ceiling((double)(area.Width * scale)), (int)Math.Ceiling((double)(area.Height * scale)));
		try
		{
			graphics = Graphics.FromImage(bitmap);
			try
			{
				for (index = 0; index < triangles.Count; index++)
				{
					// Transforms the stored triangle in place, from mesh space straight into
					// bitmap pixels.
					matrix.TransformPoints(triangles[index]);
					path = new GraphicsPath();
					path.AddPolygon(new PointF[] { triangles[index][0], triangles[index][1], triangles[index][2] });
					path.CloseFigure();
					brush = null;
					try
					{
						brush = new PathGradientBrush(triangles[index]);
					}
					catch (Exception ex)
					{
						ErrorLog.Write(ex);
					}
					// When the gradient brush could not be built, the three edges are stroked
					// instead, each in the color of its starting vertex.
					if (brush == null)
					{
						using (Pen pen = new Pen(colors[index][0]))
							graphics.DrawLine(pen, triangles[index][0], triangles[index][1]);
						using (Pen pen = new Pen(colors[index][1]))
							graphics.DrawLine(pen, triangles[index][1], triangles[index][2]);
						using (Pen pen = new Pen(colors[index][2]))
							graphics.DrawLine(pen, triangles[index][2], triangles[index][0]);
					}
					else
					{
						// The center is the integer mean of the vertex colors: red channels 255, 0
						// and 0 give 85.
						brush.CenterColor = Color.FromArgb((colors[index][0].R + colors[index][1].R + colors[index][2].R) / 3, (colors[index][0].G + colors[index][1].G + colors[index][2].G) / 3, (colors[index][0].B + colors[index][1].B + colors[index][2].B) / 3);
						brush.SurroundColors = new Color[] { colors[index][0], colors[index][1], colors[index][2] };
						graphics.FillPath(brush, path);
						// Stroking the outline with the same gradient also paints the pixels along
						// the triangle's edges.
						using (Pen pen = new Pen(brush))
							graphics.DrawPath(pen, path);
						brush.Dispose();
					}
					path.Dispose();
				}
			}
			finally
			{
				if (graphics != null)
				{
					((IDisposable)graphics).Dispose();
				}
			}
			stream = new MemoryStream();
			byte[] imageData;
			try
			{
				// The PNG bytes are kept so the brush no longer depends on the bitmap, which is
				// disposed in the outer finally.
				bitmap.Save(stream, ImageFormat.Png);
				imageData = stream.ToArray();
			}
			finally
			{
				if (stream != null)
				{
					((IDisposable)stream).Dispose();
				}
			}
			imageBrush = new ImagePatternBrush(imageData, WrapMode.Clamp);
			// Maps the bitmap back: the 1/5 scale undoes the supersampling, and the offset puts
			// pixel (0,0) at the area's top-left in device space.
			imageBrush.SetTransform(new TransformMatrix(1f / scale, 0f, 0f, 1f / scale, area.Left, area.Top));
		}
		finally
		{
			((IDisposable)bitmap).Dispose();
		}
		if (imageBrush == null)
		{
			return ShadingBase.sharedResult;
		}
		clipPath = PathBuilderFactory.Create(context.GetRenderMode());
		clipPath.MoveTo(0f, 0f);
		clipPath.LineTo(0f, context.Height());
		clipPath.LineTo(context.Width(), context.Height());
		clipPath.LineTo(context.Width(), 0f);
		ShadingBase.sharedResult.Items.Add(clipPath.GetNativeObject());
		ShadingBase.sharedResult.Items.Add(imageBrush);
		return ShadingBase.sharedResult;
	}

	private RectangleF GetBounds(PointF[] points)
	{
		int index;
		// Requires at least one point. The box starts from the first point and is widened by the
		// rest.
		float left = points[0].X;
		float top = points[0].Y;
		float right = points[0].X;
		float bottom = points[0].Y;
		for (index = 1; index < points.Length; index++)
		{
			left = Math.Min(left, points[index].X);
			top = Math.Min(top, points[index].Y);
			right = Math.Max(right, points[index].X);
			bottom = Math.Max(bottom, points[index].Y);
		}
		return RectangleF.FromLTRB(left, top, right, bottom);
	}

	public override ShadingObject CreateShallowCopy()
	{
		// MemberwiseClone copies field values only, so reference fields such as the decode list
		// point to the same objects in both copies.
		ShadingObject model = (ShadingObject)MemberwiseClone();
		return model;
	}
}
