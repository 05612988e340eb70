/*
 * Typed stack of DrawingState values: the public object Append is refused, so values go in only
 * through TransformNode.
 */
using System;

internal sealed class NodeCopier : ValueStack
{
	public override object Append(object A_0)
	{
		throw new ArgumentException(StringDecoder2.GetString(1580224041));
	}

	/// <summary>
	/// Goes straight to the base Append, getting past this class's throwing override.
	/// </summary>
	public DrawingState TransformNode(DrawingState A_0)
	{
		DrawingState result = (DrawingState)base.Append((object)A_0);
		return result;
	}

	public DrawingState PopNode()
	{
		// The cast throws InvalidCastException if the popped value is not a DrawingState.
		DrawingState result = (DrawingState)PopValue();
		return result;
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1580224199);
	}
}
