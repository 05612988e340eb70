/*
 * Serializes a polyline element that has at least two points. The text has one segment per pair of
 * neighbouring points, and the finished string goes to ayxg.cvys. Serialize chooses between ayxk
 * and WritePolyline. CreateResult separately wraps the shape kind and the point list in a
 * FieldInfo3.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PolylineConverter : SerializerWriter
{
	public override void Serialize(CommandResult result)
	{
		ImageElement6 image = (ImageElement6)result;
		IList<PointCoord> points = image.gged();
		if (points.Count < 2)
		{
			throw new ArgumentException(StringTable5.Lookup(-844752837));
		}
		// An OptionFlag2 from chrv() sends the result to ayxk instead; anything else, including
		// null, takes the segment path.
		if (result.chrv() != null && result.chrv() is OptionFlag2)
		{
			this.ayxk(result);
			return;
		}
		this.WritePolyline(result);
	}

	protected override FieldInfo3 CreateResult(CommandResult result, ShapeKind kind)
	{
		ImageElement6 image = result as ImageElement6;
		FieldInfo3 info = new FieldInfo3(default(qfn));
		info.fpda(kind);
		info.fpdc(image.gged());
		return info;
	}

	private void WritePolyline(CommandResult result)
	{
		Color2 color = GraphicsUtilities.ResolvePaintColor(result, ShapeKind.Stroke);
		string colorText = this.ayxh(color);
		IList<PointCoord> list = ((ImageElement6)result).gged();
		int num = 0;
		float num2 = -1f;
		float num3 = -1f;
		StringBuilder stringBuilder2 = new StringBuilder();
		StringBuilder stringBuilder3 = new StringBuilder();
		// Three points p0, p1 and p2 give two segments, p0 to p1 and p1 to p2. The first point
		// only seeds the previous values, and each later point is written after the previous one
		// and then replaces it.
		foreach (PointCoord point in list)
		{
			float value = point.ggjk;
			float value2 = point.ggjl;
			if (num++ == 0)
			{
				num2 = value;
				num3 = value2;
			}
			else
			{
				// A null colour text leaves the segment without its colour prefix.
				if (colorText != null)
				{
					stringBuilder2.Append(StringTable5.Lookup(-844751435) + colorText + StringTable5.Lookup(-844751289));
				}
				stringBuilder2.Append(StringTable5.Lookup(-844752643)).Append(num2.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',').Append(num3.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-844752768)).Append(value.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',').Append(value2.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(')');
				num2 = value;
				num3 = value2;
				// stringBuilder2 holds one segment at a time and is emptied once it has been moved
				// into stringBuilder3.
				stringBuilder3.Append(stringBuilder2.ToString());
				stringBuilder2.Length = 0;
			}
		}
		OptionFlag2 flag = result.chrv() as OptionFlag2;
		// An enabled flag adds one more segment, from the first point to the last one.
		if (flag != null && flag.IsEnabled())
		{
			stringBuilder2.Append(StringTable5.Lookup(-844751263)).Append('(').Append(list[0].ggjk.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',').Append(list[0].ggjl.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(')').Append('(').Append(num2.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(',').Append(num3.ToString(StringTable5.Lookup(-844751280), GraphicsUtilities.DefaultCulture)).Append(')');
		}
		stringBuilder3.Append(stringBuilder2.ToString());
		stringBuilder2.Length = 0;
		this.ayxg.cvys(stringBuilder3.ToString());
	}
}
