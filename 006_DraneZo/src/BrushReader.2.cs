/*
 * Builds a brush from the attributes of one node. TryReadBrush reads a kind string from a context
 * scope and compares it with five table strings, then calls the reader that matches. Each reader
 * first requires its mandatory attributes; if any is missing, it returns false with a null
 * pattern. Optional attributes are applied only when present: transform, wrap mode, factors,
 * stops, points and colors. An absent optional attribute leaves that setting as the brush's own
 * default. All five readers share the source given to the constructor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class BrushReader
{
	private IAttributeSource source;

	public BrushReader(IAttributeSource pdfNode)
	{
		source = pdfNode;
	}

	public bool TryReadBrush(out BrushBase3 pattern)
	{
		// The scope is disposed on every path out of this block. A null kind, or one that matches
		// no table string, leaves the block and falls through to the false result below.
		using (ContextScope scope = new ContextScope(ContextScope.GetCurrent().GetContext().bzku(0)))
		{
			string kind = scope.GetContext().bzkm();
			if (kind != null)
			{
				// Kinds are matched by exact, case-sensitive string equality in this order, and
				// the first match decides the reader.
				if (kind == StringTable5.Lookup(-844388486))
				{
					return TryReadBinding(out pattern);
				}
				if (kind == StringTable5.Lookup(-844388599))
				{
					return TryReadImage(out pattern);
				}
				if (kind == StringTable5.Lookup(-844388570))
				{
					return TryReadHatch(out pattern);
				}
				if (kind == StringTable5.Lookup(-845081932))
				{
					return TryReadBounds(out pattern);
				}
				if (kind == StringTable5.Lookup(-844388555))
				{
					return TryReadGradient(out pattern);
				}
			}
		}
		pattern = null;
		return false;
	}

	private bool TryReadBinding(out BrushBase3 pattern)
	{
		ColorValue6 color;
		// A binding brush needs only this one color; without it no brush is produced.
		if (source.aidr(StringTable5.Lookup(-844739952), out color))
		{
			pattern = new ContextBinding(color);
			return true;
		}
		pattern = null;
		return false;
	}

	private bool TryReadImage(out BrushBase3 pattern)
	{
		int dataId;
		// The id only refers to image bytes, which are fetched through source.dhbc().ehzj before
		// the image asset is built.
		if (source.aidn(StringTable5.Lookup(-844388911), out dataId))
		{
			byte[] data = source.dhbc().ehzj(dataId);
			ImageAsset image = new ImageAsset(data);
			TransformMatrix2 transform;
			if (source.aidq(StringTable5.Lookup(-845081863), out transform))
			{
				image.asns(transform);
			}
			// Tile is only the starting value passed by ref. The wrap mode is applied to the image
			// only when aidp returns true.
			WrapMode wrapMode = WrapMode.Tile;
			if (source.aidp(StringTable5.Lookup(-844388403), ref wrapMode))
			{
				image.asnu(wrapMode);
			}
			float number;
			if (source.aidl(StringTable5.Lookup(-844220802), out number))
			{
				image.evpn(number);
			}
			RectangleF rectangle;
			if (source.aidx(StringTable5.Lookup(-844388386), out rectangle))
			{
				image.elsr(rectangle);
			}
			ColorValue6[] colors;
			if (source.aiek(StringTable5.Lookup(-844388370), out colors))
			{
				image.elsp(colors);
			}
			pattern = image;
			return true;
		}
		pattern = null;
		return false;
	}

	private bool TryReadHatch(out BrushBase3 pattern)
	{
		// Cross is only the starting value for the ref read. The hatch brush is built only when
		// both colors and the style are all read.
		HatchStyle result = HatchStyle.Cross;
		ColorValue6 firstColor;
		if (source.aidr(StringTable5.Lookup(-845046378), out firstColor))
		{
			ColorValue6 secondColor;
			if (source.aidr(StringTable5.Lookup(-844435441), out secondColor) && source.aidp(StringTable5.Lookup(-844388353), ref result))
			{
				// The second color read is passed ahead of the first one, so the constructor gets
				// the colors in reverse order of reading.
				pattern = new HatchBrush3(result, secondColor, firstColor);
				return true;
			}
		}
		pattern = null;
		return false;
	}

	private bool TryReadBounds(out BrushBase3 pattern)
	{
		RectangleF bounds;
		double radius;
		bool enableScale;
		// Bounds, radius and the scale flag are all required. Because && short-circuits, the later
		// reads are skipped as soon as one of them fails.
		if (source.aidx(StringTable5.Lookup(-844165268), out bounds) && source.aidm(StringTable5.Lookup(-844952768), out radius) && source.aido(StringTable5.Lookup(-844388466), out enableScale))
		{
			BoundsProvider val = new BoundsProvider(bounds, radius, enableScale);
			ColorValue6 color;
			if (source.aidr(StringTable5.Lookup(-844388449), out color))
			{
				val.cdhv(color);
			}
			if (source.aidr(StringTable5.Lookup(-844388434), out color))
			{
				val.cdhx(color);
			}
			TransformMatrix2 transform;
			if (source.aidq(StringTable5.Lookup(-845081863), out transform))
			{
				val.asns(transform);
			}
			WrapMode wrapMode = WrapMode.Tile;
			if (source.aidp(StringTable5.Lookup(-844388403), ref wrapMode))
			{
				val.asnu(wrapMode);
			}
			float[] factors;
			// One array variable serves both factor lookups. Each array is applied right after it
			// is read, so the second read does not affect the first setting.
			if (source.aidl(StringTable5.Lookup(-844388417), out factors))
			{
				val.cczi(factors);
			}
			if (source.aidl(StringTable5.Lookup(-844390324), out factors))
			{
				val.cczg(factors);
			}
			FontSpec[] stops;
			if (source.aiek(StringTable5.Lookup(-844390297), out stops))
			{
				val.ccze(stops);
			}
			PointF firstPoint;
			if (source.aidv(StringTable5.Lookup(-845081768), out firstPoint))
			{
				val.cdid(firstPoint);
			}
			PointF secondPoint;
			if (source.aidv(StringTable5.Lookup(-845081737), out secondPoint))
			{
				val.cdif(secondPoint);
			}
			source.aidv(StringTable5.Lookup(-845081737), out secondPoint);
			pattern = val;
			return true;
		}
		pattern = null;
		return false;
	}

	private bool TryReadGradient(out BrushBase3 pattern)
	{
		PathElement backgroundColors;
		PointF centerPoint;
		// A gradient needs both the path element and the center point. If either is missing, the
		// method returns false with a null pattern.
		if (source.aiec(StringTable5.Lookup(-845079899), out backgroundColors) && source.aidv(StringTable5.Lookup(-844390275), out centerPoint))
		{
			// Only the element at index 0 is used to build the gradient; any further elements are
			// not read here.
			LinearGradient2 gradient = new LinearGradient2((PathElement)(object)backgroundColors[0], centerPoint);
			float[] factors;
			if (source.aidl(StringTable5.Lookup(-844388417), out factors))
			{
				gradient.cczi(factors);
			}
			if (source.aidl(StringTable5.Lookup(-844390324), out factors))
			{
				gradient.cczg(factors);
			}
			TransformMatrix2 transform;
			if (source.aidq(StringTable5.Lookup(-845081863), out transform))
			{
				gradient.asns(transform);
			}
			WrapMode wrapMode = WrapMode.Tile;
			if (source.aidp(StringTable5.Lookup(-844388403), ref wrapMode))
			{
				gradient.asnu(wrapMode);
			}
			FontSpec[] stops;
			if (source.aiek(StringTable5.Lookup(-844390297), out stops))
			{
				gradient.ccze(stops);
			}
			PointF controlPoint;
			if (source.aidv(StringTable5.Lookup(-844390389), out controlPoint))
			{
				gradient.aorr(controlPoint);
			}
			pattern = gradient;
			return true;
		}
		pattern = null;
		return false;
	}
}
