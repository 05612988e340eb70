/*
 * Holds a shape's points and writes them as path text after a command, subtracting a running
 * offset when GetFlag is set. The offset arrives by ref and is left at the last point, so
 * consecutive shapes chain through it. Points come from the "path" attribute, are taken from a
 * child on AddChild by sharing its array, and are cleared by Reset.
 */
using System;
using System.Drawing;

abstract class ShapeWithPoints : ColorTransformBase
{
	abstract internal int GetRepeatInterval();

	private PointF[] points;

	internal ShapeWithPoints(ResourceRegistry4 _arBase, PointF[] src, bool ownerMapping = true)
	:
	base(_arBase, ownerMapping
	)
	{
		points = src;
	}

	internal override void LoadFromXml(System.Xml.XmlElement element)
	{
		points = SvgParser.ParsePointList(SvgParser.GetStringAttribute(element, "path", true));
		base.LoadFromXml(element);
	}


	internal PointF[] GetPoints()
	{
		return points == null ? (points = new PointF[0]) : points;
	}


	/// <summary>
	/// "m" writes only the first X and "l" only the first Y. "c" makes each point relative to the
	/// one before it, starting from diff. Any other command uses diff, which "ns" moves to every
	/// (GetRepeatInterval() - 1)th point. Only spaces are trimmed, so point lists end with a comma.
	/// </summary>
	internal override String ApplyText(String cmd, ref PointF diff)
	{
		String path_data = cmd;

		if (cmd.ToLowerInvariant() == "m")
		{
			path_data += ValueConverter5.FormatDoubleNoNaN(GetPoints()[0].X - (GetFlag() ? diff.X : 0));
		}
		else if (cmd.ToLowerInvariant() == "l")
		{
			path_data += ValueConverter5.FormatDoubleNoNaN(GetPoints()[0].Y - (GetFlag() ? diff.Y : 0));
		}
		else if (cmd.ToLowerInvariant() == "c")
		{
			PointF union = diff;

			foreach (PointF point in GetPoints())
			{
				path_data += ValueConverter5.FormatDoubleNoNaN(point.X - (GetFlag() ? union.X : 0)) + " "
				+ ValueConverter5.FormatDoubleNoNaN(point.Y - (GetFlag() ? union.Y : 0)) + ",";
				union = point;
			}
		}
		else
		{
			int cnt = 0;
			foreach (PointF point in GetPoints())
			{
				path_data += ValueConverter5.FormatDoubleNoNaN(point.X - (GetFlag() ? diff.X : 0)) + " "
				+ ValueConverter5.FormatDoubleNoNaN(point.Y - (GetFlag() ? diff.Y : 0)) + ",";
				cnt++;
				if (cmd == "ns")
					if (cnt % (GetRepeatInterval() - 1) == 0)
						diff = point;
			};
		}
		diff = GetPoints()[GetPoints().Length - 1];
		return path_data.TrimEnd(' ');
	}


	internal override void AddChild(TreeNode4 _a)
	{
		ShapeWithPoints _a7 = (ShapeWithPoints)_a;

		points = _a7.points;
		base.AddChild(_a);
	}


	internal override void Reset()
	{
		points = null;
		base.Reset();
	}


}
