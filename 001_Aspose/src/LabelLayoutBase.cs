/*
 * Places copies of a referenced definition along a rendered path. ApplyLabel reads the attribute
 * that a subclass names through GetKeyName, and continues only when that attribute is a URL
 * reference found in the style applier's node table. It collects sizes, a scale, an angle or
 * keyword flag, and a units mode from the referenced node and the owner. It then renders the shape
 * into a scratch bitmap to get path points in points. CollectShapes and LayoutPath, supplied by
 * subclasses, add elements and matrices, and each collected element is finally laid out through x.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class LabelLayoutBase
{
	/// <summary>
	/// Receives the path points, the negated offsets, the matrix list built by ApplyLabel, the
	/// width and height, the angle, the keyword flag and the scale.
	/// </summary>
	protected abstract void LayoutPath(PointF[] c, float p, float q, List<Matrix> e, float x, float m, float r, bool b, float s);

	protected abstract string GetKeyName();

	protected LabelLayoutBase()
	{
	}

	/// <summary>
	/// The default adds nothing, so only the initial identity-transformed element is placed.
	/// </summary>
	protected virtual void CollectShapes(DrawingElement c, PointF[] e, ref List<DrawingElement> g, ref List<Matrix> i)
	{
	}

	internal void ApplyLabel(StyledNode c, FilledShape e, DrawingElement g, ref RectangleF i, SvgPathRenderer o, UnitConverter v, ObjectBase x)
	{
		string r = (string)c.GetAttributes()[GetKeyName()];
		if (r == null) return;
		// A missing attribute, a value that is not a URL reference, or an id absent from the node
		// table leaves g untouched.
		if (o.IsUrlReference(r))
		{
			string referenceId = o.ExtractReferenceId(r);
			if (o.GetStyleApplier().GetNodeTable().ContainsKey(referenceId))
			{
				StyledNode target = (StyledNode)o.GetStyleApplier().GetNodeTable()[referenceId];
				// Width and height default to 3 when the referenced node does not set them.
				float num = 3f;
				if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944655)))
				{
					num = v.ConvertToPoints(target.GetAttributes()[StringTable.GetString(-300944655)].ToString().Trim(), StringTable.GetString(-300944655), target);
				}
				float num2 = 3f;
				if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944665)))
				{
					num2 = v.ConvertToPoints(target.GetAttributes()[StringTable.GetString(-300944665)].ToString().Trim(), StringTable.GetString(-300944665), target);
				}
				float num3 = 1f;
				if (c.GetAttributes().ContainsKey(StringTable.GetString(-301286179)))
				{
					num3 = v.ConvertToPoints(c.GetAttributes()[StringTable.GetString(-301286179)].ToString().Trim(), StringTable.GetString(-301149071), c);
				}
				bool flag = false;
				float inum = 0f;
				if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944684)))
				{
					string s = (string)target.GetAttributes()[StringTable.GetString(-300944684)];
					// When the value is not an angle, the flag records whether it equals one fixed
					// keyword; the angle then stays 0.
					if (!AngleParser.TryParseAngle(s, out inum))
					{
						flag = (s.Trim() == StringTable.GetString(-301210936));
					}
				}
				MarkerUnits markerUnits = MarkerUnits.StrokeWidth;
				if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944697)))
				{
					MarkerUnitsParser.TryParse((string)target.GetAttributes()[StringTable.GetString(-300944697)], out markerUnits);
				}
				List<DrawingElement> list = new List<DrawingElement>();
				List<Matrix> matrices = new List<Matrix>();
				// This element, with an identity matrix, is always the first entry in both lists
				// and is added to g before any rendering.
				DrawingElement element = new DrawingElement();
				element.SetTransform(new Matrix());
				list.Add(element);
				matrices.Add(element.GetTransform());
				g.AddChild(element);
				if (e.GetChildCount() > 0)
				{
					// Sizes are truncated to whole pixels, so 3.7 gives a 3-pixel side.
					Bitmap bitmap = new Bitmap((int)num, (int)num2);
					Graphics graphics = Graphics.FromImage(bitmap);
					graphics.Clear(Color.Transparent);
					graphics.PageUnit = GraphicsUnit.Pixel;
					DocumentRenderer renderer = new DocumentRenderer(new DefaultRenderHandler());
					renderer.Render(e, graphics);
					// Layout runs only when the rendered path has at least two points.
					if (renderer.GetPath().PathPoints.Length > 1)
					{
						PointF[] pointFs = renderer.GetPath().PathPoints;
						for (int a = 0; a < pointFs.Length; a++)
						{
							// Points are converted from pixels to points at the current DPI before
							// subclasses see them.
							pointFs[a].X = (float)UnitConverter2.PixelsToPointsAtDpi(pointFs[a].X, UnitConverter3.GetDpi());
							pointFs[a].Y = (float)UnitConverter2.PixelsToPointsAtDpi(pointFs[a].Y, UnitConverter3.GetDpi());
						}
						CollectShapes(g, pointFs, ref list, ref matrices);
						float num5 = 0f;
						float num6 = 0f;
						if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944843)))
						{
							num5 = o.GetLengthResolver().ConvertToPoints(target.GetAttributes()[StringTable.GetString(-300944843)].ToString(), StringTable.GetString(-301208323), target);
						}
						if (target.GetAttributes().ContainsKey(StringTable.GetString(-300944862)))
						{
							num6 = o.GetLengthResolver().ConvertToPoints(target.GetAttributes()[StringTable.GetString(-300944862)].ToString(), StringTable.GetString(-301255337), target);
						}
						// With StrokeWidth units the owner's width scales the layout; any other
						// units mode uses 1.
						float num7 = (markerUnits == MarkerUnits.StrokeWidth) ? num3 : 1f;
						LayoutPath(pointFs, -num5, -num6, matrices, num, num2, inum, flag, num7);
					}
					graphics.Dispose();
					bitmap.Dispose();
				}
				if (x != null)
				{
					// The count is taken after layout, so it includes every element that
					// CollectShapes added.
					int count = list.Count;
					for (int k = 0; k < count; k++)
					{
						SizeF size = new SizeF(0f, 0f);
						x.LayoutChild(target, list[k], ref size, ref i, x);
					}
				}
			}
		}
	}
}
