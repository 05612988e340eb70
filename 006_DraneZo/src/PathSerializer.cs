/*
 * Walks the current graphics path one segment at a time, handing each point to one of four
 * procedures. The first Process call, made while path is null, takes the move, line, curve and
 * close arrays from the operands. It snapshots the path, pops one value-stack entry and appends a
 * new instance that holds the snapshot and the procedures, then returns false. Each later Process
 * call on that instance pushes coordinates and appends the matching procedure, advances pointIndex
 * and returns false. Once every point has been used it returns true. An unknown point type sends
 * an error and ends the walk.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PathSerializer : ElementSet, ICustomSerializable
{
	private ArrayNode moveToProc;
	private ArrayNode lineToProc;
	private ArrayNode curveToProc;
	private ArrayNode closePathProc;
	private int pointIndex;
	private GraphicsPath path = null;

	public PathSerializer()
	{
	}

	public PathSerializer(SerializationInfo info, StreamingContext context)
	{
	}

	private PathSerializer(GraphicsPath path, ArrayNode moveToProc, ArrayNode lineToProc, ArrayNode curveToProc, ArrayNode closePathProc)
	{
		this.path = path;
		this.moveToProc = moveToProc;
		this.lineToProc = lineToProc;
		this.curveToProc = curveToProc;
		this.closePathProc = closePathProc;
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228294);
	}

	public override bool Process(ExecutionContext context)
	{
		if (path == null)
		{
			if (!context.CheckOperandTypes(typeof(ArrayNode), typeof(ArrayNode), typeof(ArrayNode), typeof(ArrayNode)))
			{
				ProtocolMessage.SendError(context, new NameOnlyHandler());
				return true;
			}
			// The operands are taken top first, so the close procedure is the last one supplied
			// and the move procedure the first.
			ArrayNode closeProc = context.PeekAnb();
			ArrayNode curveProc = context.PeekAnb();
			ArrayNode lineProc = context.PeekAnb();
			ArrayNode moveProc = context.PeekAnb();
			// Cloning means later changes to the graphics state's path do not affect points still
			// waiting to be emitted.
			GraphicsPath pathCopy = (GraphicsPath)context.GetCurrentScope().GetGraphicsState().GetCurrentPath().Clone();
			context.GetValueStackView().Pop();
			((ObjectArrayList)context.GetValueStackView()).Append(new PathSerializer(pathCopy, moveProc, lineProc, curveProc, closeProc));
			return false;
		}

		// This is the end condition. An empty path returns true on the first walking call.
		if (pointIndex == path.PointCount)
		{
			return true;
		}

		// Cases compare the whole type byte. A Start or Bezier point that also carries a flag,
		// such as a Bezier point with CloseSubpath, falls through to the default error.
		int pointType = path.PathTypes[pointIndex];
		switch (pointType)
		{
			case (int)PathPointType.Start:
				context.Push((double)path.PathPoints[pointIndex].X);
				context.Push((double)path.PathPoints[pointIndex].Y);
				((ObjectArrayList)context.GetValueStackView()).Append(moveToProc);
				pointIndex++;
				break;
			case (int)PathPointType.Line:
				context.Push((double)path.PathPoints[pointIndex].X);
				context.Push((double)path.PathPoints[pointIndex].Y);
				((ObjectArrayList)context.GetValueStackView()).Append(lineToProc);
				pointIndex++;
				break;
			case (int)PathPointType.Bezier:
				// A Bezier uses three points: two control points and an end point. Points 1 to 3
				// push six numbers, and pointIndex moves from 1 to 4. The path must hold both
				// following points.
				context.Push((double)path.PathPoints[pointIndex].X);
				context.Push((double)path.PathPoints[pointIndex].Y);
				context.Push((double)path.PathPoints[pointIndex + 1].X);
				context.Push((double)path.PathPoints[pointIndex + 1].Y);
				context.Push((double)path.PathPoints[pointIndex + 2].X);
				context.Push((double)path.PathPoints[pointIndex + 2].Y);
				// Only the third point's CloseSubpath flag is checked. Appending curveToProc after
				// closePathProc follows the same order as the closing line case below.
				if ((path.PathTypes[pointIndex + 2] & (byte)PathPointType.CloseSubpath) != 0)
				{
					((ObjectArrayList)context.GetValueStackView()).Append(closePathProc);
				}
				((ObjectArrayList)context.GetValueStackView()).Append(curveToProc);
				pointIndex += 3;
				break;
			// A line point flagged CloseSubpath runs the line to it before the close procedure.
			case (int)(PathPointType.Line | PathPointType.CloseSubpath):
				context.Push((double)path.PathPoints[pointIndex].X);
				context.Push((double)path.PathPoints[pointIndex].Y);
				((ObjectArrayList)context.GetValueStackView()).Append(closePathProc);
				((ObjectArrayList)context.GetValueStackView()).Append(lineToProc);
				pointIndex++;
				break;
			default:
				ProtocolMessage.SendError(context, new LabelProvider12());
				return true;
		}
		return false;
	}
}
