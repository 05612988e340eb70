/*
 * An operator that replaces the current scope's clip path with rectangles read from the context,
 * then calls Clip. It accepts either four numbers for one rectangle or an array read in groups of
 * four. Any other operand shape sends an error through a NameOnlyHandler.
 */
using System;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.Serialization;

[Serializable]
internal sealed class RectangleRecord : ElementSet
{
	private bool initialized = false;
	
	public RectangleRecord() : base()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}
	
	public RectangleRecord(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
	
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228260);
	}
	
	private void InitializeTypes()
	{
		allowedTypes = new Type[] { typeof(ProtocolMessage) };
	}
	
	public override bool Process(ExecutionContext context)
	{
		if (context.MatchesTypes(typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3)))
		{
			float w = context.PeekDnh().ToSingle();
			float h = context.PeekDnh().ToSingle();
			float x = context.PeekDnh().ToSingle();
			float y = context.PeekDnh().ToSingle();
			// RectangleF takes (x, y, width, height). So the fourth value read becomes X, the
			// third Y, the second the width and the first the height.
			RectangleF rect = new RectangleF(y, x, h, w);
			// Zero width and zero height together clear the clip path before clipping. One zero
			// side alone still builds a path.
			if (rect.Width == 0 && rect.Height == 0)
			{
				context.GetCurrentScope().SetClipPath(null);
				context.GetCurrentScope().Clip();
				return true;
			}
			PathBuilder15 graph = new PathBuilder15();
			graph.AddRectangle(rect);
			context.GetCurrentScope().SetClipPath(graph);
			context.GetCurrentScope().Clip();
		}
		else if (context.MatchesTypes(typeof(ArrayNode)))
		{
			ArrayNode array = context.PeekAnb();
			PathBuilder15 graph = new PathBuilder15();
			// Integer division drops a trailing group shorter than four, so 10 elements give 2
			// rectangles. Each group is taken in element order as X, Y, width and height. A
			// non-numeric element throws InvalidCastException.
			for (int i = 0; i < array.Count() / 4; i++)
			{
				float w = ((NumericValue3)array.GetElement(i * 4)).ToSingle();
				float h = ((NumericValue3)array.GetElement(i * 4 + 1)).ToSingle();
				float x = ((NumericValue3)array.GetElement(i * 4 + 2)).ToSingle();
				float y = ((NumericValue3)array.GetElement(i * 4 + 3)).ToSingle();
				RectangleF rect = new RectangleF(w, h, x, y);
				graph.AddRectangle(rect);
			}
			context.GetCurrentScope().SetClipPath(graph);
			context.GetCurrentScope().Clip();
		}
		else
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
		}
		return true;
	}
}
