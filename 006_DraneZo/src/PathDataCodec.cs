/*
 * Stores a GraphicsPath2 of closed figures and converts it to and from a compact binary record
 * stream, next to a small abstract element base and a set of tool kinds. WriteFigures walks each
 * ClosedPath child and writes three kinds of record: a move record only when a figure starts away
 * from the current point, one line or Bezier record per segment, and a figure-end record after
 * each non-empty figure. It then patches the leading ushort record count. ReadFigures replaces the
 * held path and rebuilds figures from the same records, tracking a current point that each segment
 * starts from. Coordinates are stored as 32-bit integers, so any fractional part is truncated on
 * write.
 */
using System.Drawing;
using System.IO;

internal abstract class PathElement : IFilterChain
{
	public abstract int GetSize();

	public abstract Value2 Evaluate(Value2[] arguments, ScopeContext context);

	/// <summary>
	/// Subclasses that do not override this return null, so callers must handle a null result.
	/// </summary>
	public virtual IMeasurable2 GetEntries()
	{
		return null;
	}

	public virtual bool IsDeferred()
	{
		return false;
	}
}

internal sealed class PathDataCodec
{
	/// <summary>
	/// ReadFigures replaces this path as a whole; WriteFigures and GetFigures use whatever path is
	/// held when they are called.
	/// </summary>
	private GraphicsPath2 path;

	private int pathCode;

	private float penWidth;

	public PathDataCodec(GraphicsPath2 graphicsPath)
	{
		path = graphicsPath;
	}
	internal int GetVersion()
	{
		return pathCode;
	}
	internal void SetVersion(int value)
	{
		pathCode = value;
	}
	internal float GetThickness()
	{
		return penWidth;
	}
	internal void SetThickness(float value)
	{
		penWidth = value;
	}
	public GraphicsPath2 GetFigures()
	{
		return path;
	}
	internal void ReadFigures(BinaryReader b)
	{
		// The previous path is discarded, so after a read GetFigures no longer returns the
		// instance passed to the constructor.
		path = new GraphicsPath2();
		ClosedPath figure = null;
		int x = 0;
		int y = 0;
		// pointF is the current point. It starts at (0,0), the same origin WriteFigures assumes,
		// so a figure written without a move record at (0,0) reads back in the right place.
		System.Drawing.PointF pointF = System.Drawing.PointF.Empty, endPoint;

		// This is the record count that WriteFigures patches in. A type byte outside 0 to 3 reads
		// no payload but still uses up one count.
		ushort count = b.ReadUInt16();

		for (int i = 0; i < count; i++)
		{
			byte type = b.ReadByte();

			switch (type)
			{
				case 0: // Move to
					{
						x = b.ReadInt32();
						y = b.ReadInt32();
						pointF = new System.Drawing.PointF(x, y);
						// Consecutive moves reuse an empty figure instead of leaving empty ones
						// behind; a move by itself only changes the current point.
						if (figure == null || figure.GetChildCount() > 0)
						{
							figure = NewFigure();
						}
						break;
					}
				case 1: // Draw line
					{
						if (figure == null)
						{
							figure = NewFigure();
						}

						x = b.ReadInt32();
						y = b.ReadInt32();
						endPoint = new System.Drawing.PointF(x, y);

						// The segment starts at the current point. For example, after a move to
						// (10,20), a line record (30,20) adds the line (10,20)-(30,20), and
						// (30,20) becomes the current point.
						figure.AddLine(pointF, endPoint);
						pointF = endPoint;
						break;
					}
				case 2: // Draw bezier
					{
						if (figure == null)
						{
							figure = NewFigure();
						}

						x = b.ReadInt32();
						y = b.ReadInt32();
						PointF supportPoint1 = new PointF(x, y);

						x = b.ReadInt32();
						y = b.ReadInt32();
						PointF supportPoint2 = new PointF(x, y);

						x = b.ReadInt32();
						y = b.ReadInt32();
						PointF pointF2 = new PointF(x, y);

						// The start is the current point, and the end becomes the new current
						// point after the curve is added.
						PointF[] bezierArgs = { pointF, supportPoint1, supportPoint2, pointF2 };
						figure.AddBeziers(bezierArgs);
						pointF = pointF2;
						break;
					}
				case 3: // New figure
					{
						// A figure-end record that arrives before any figure exists is ignored;
						// otherwise the following segments go into a fresh figure.
						if (figure != null)
						{
							figure = NewFigure();
						}
						break;
					}
			}
		}

		// The writer ends every figure with a type-3 record, which leaves an empty figure at the
		// end; that figure is removed here.
		if (path.GetChildCount() > 0)
		{
			ClosedPath lastFigure = (ClosedPath)path[path.GetChildCount() - 1];
			if (lastFigure.GetChildCount() == 0)
				path.RemoveChild(lastFigure);
		}
	}

	private ClosedPath NewFigure()
	{
		ClosedPath figure = new ClosedPath();
		// Every figure read back is marked closed, whatever its state was when it was written.
		figure.SetClosed(true);
		ClosedPath newFigure = figure;
		path.AddChild(newFigure);
		return newFigure;
	}


	internal void WriteFigures(BinaryWriter writer)
	{

		// An empty path is written as a single zero count, with no seeking.
		if (path.GetChildCount() == 0)
		{
			writer.Write((ushort)0);
			return;
		}

		ushort count = 0;
		// This is the current point. It starts at (0,0) to match ReadFigures.
		System.Drawing.PointF pointF = System.Drawing.PointF.Empty;

		// Remembers where the placeholder count sits so it can be patched after all records are
		// written; this requires a seekable stream.
		long pos1 = writer.BaseStream.Position;
		writer.Write((ushort)0);
		for (int i = 0; i < path.GetChildCount(); i++)
		{
			ClosedPath figure = (ClosedPath)path[i];
			if (figure.GetChildCount() != 0)
			{
				for (int j = 0; j < figure.GetChildCount(); j++)
				{
					// Children that are neither PointPath nor PathShape3 produce no record.
					if (figure[j] is PointPath)
					{
						PointPath lineSegment = (PointPath)figure[j];
						if (j == 0)
						{
							// A move is written only when the figure's first segment does not
							// start at the current point. For example, a figure that begins where
							// the previous one ended, or the first figure if it begins at (0,0),
							// gets no move record.
							if (pointF != lineSegment.GetPoints()[0])
							{
								pointF = lineSegment.GetPoints()[0];

								writer.Write((byte)0);
								writer.Write((int)pointF.X);
								writer.Write((int)pointF.Y);
								count += 1;
							}
						}

						// Only the end point is written, because the reader takes the start from
						// the current point.
						pointF = lineSegment.GetPoints()[1];

						writer.Write((byte)1);
						writer.Write((int)pointF.X);
						writer.Write((int)pointF.Y);
						count += 1;
					}
					else if (figure[j] is PathShape3)
					{
						PathShape3 shape = (PathShape3)figure[j];
						CubicBezier bezier;
						if (j == 0)
						{
							PointF pointF2 = pointF;
							bezier = shape.GetGeometry();
							if (pointF2 != bezier.GetStartPoint())
							{
								bezier = shape.GetGeometry();
								pointF = bezier.GetStartPoint();

								writer.Write((byte)0);
								writer.Write((int)pointF.X);
								writer.Write((int)pointF.Y);
								count += 1;
							}
						}

						bezier = shape.GetGeometry();
						PointF supportPoint1 = bezier.GetControlPoint1();
						bezier = shape.GetGeometry();
						PointF supportPoint2 = bezier.GetControlPoint2();
						bezier = shape.GetGeometry();
						pointF = bezier.GetEndPoint();

						// Record 2 holds both control points and the end point; as with lines, the
						// start is implied by the current point.
						writer.Write((byte)2);
						writer.Write((int)supportPoint1.X);
						writer.Write((int)supportPoint1.Y);
						writer.Write((int)supportPoint2.X);
						writer.Write((int)supportPoint2.Y);
						writer.Write((int)pointF.X);
						writer.Write((int)pointF.Y);
						count += 1;
					}
				}

				if (figure.GetChildCount() > 0)
				{
					// Marks the end of the figure in the stream so the reader puts the next
					// segments into a new figure.
					writer.Write((byte)3);
					count += 1;
				}
			}
		}

		// Seeks back to patch the count, then returns to the end of the stream.
		writer.BaseStream.Seek(pos1, SeekOrigin.Begin);
		writer.Write(count);
		writer.BaseStream.Seek(0, SeekOrigin.End);
	}
}

internal sealed partial class ToolRegistry : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
	public sealed partial class ToolKind : EnumBase
	{
		/// <summary>
		/// Each kind's name is fetched from StringDecoder2 with a fixed key when the class is
		/// initialized.
		/// </summary>
		public static ToolRegistry.ToolKind Primary = new ToolRegistry.ToolKind(StringDecoder2.GetString(1581248576));

		public static ToolRegistry.ToolKind Secondary = new ToolRegistry.ToolKind(StringDecoder2.GetString(1581248609));

		public static ToolRegistry.ToolKind Tertiary = new ToolRegistry.ToolKind(StringDecoder2.GetString(1581248518));

		public static ToolRegistry.ToolKind Quaternary = new ToolRegistry.ToolKind(StringDecoder2.GetString(1581248556));
	}
}
