/*
 * Operator that tests visibility against the current path and pushes a boolean result. With two
 * numbers as operands it tests that point against the path's fill, or its outline under the
 * current pen. With an array operand it saves a copy of the current path in a new filter,
 * duplicates the top binding entry, and pushes the filter and a disabled copy of the procedure. A
 * filter holding a saved path tests whether that path's bounds are visible in the current path's
 * region, pops the binding entry and pushes the result.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class RegionVisibilityFilter : ItemProvider2
{
	private bool _visible;

	private PathBuilder15 _region;

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580223006);
	}

	public override bool Process(ExecutionContext context)
	{
		if (_region == null)
		{
			if (context.CheckOperandTypes(typeof(NumericValue3), typeof(NumericValue3)))
			{
				float width = context.PeekDnh().ToSingle();
				float height = context.PeekDnh().ToSingle();
				// The first value read becomes Y and the second becomes X.
				PointF pointF = new PointF(height, width);
				if (context.GetCurrentScope().GetCurrentPath().GetPath()
					.IsVisible(pointF) || context.GetCurrentScope().GetCurrentPath()
					.GetPath()
					.IsOutlineVisible(pointF, context.GetCurrentScope().GetPen()))
				{
					_visible = true;
				}
				else
				{
					_visible = false;
				}
				context.GetValueStackView().Pop();
				((ObjectArrayList)context.GetValueStackView()).Append(new SerializableFlag(_visible));
				return false;
			}
			if (context.CheckOperandTypes(typeof(ArrayNode)))
			{
				RegionVisibilityFilter filter = new RegionVisibilityFilter();
				filter._region = (PathBuilder15)context.GetCurrentScope().GetCurrentPath().Clone();
				ArrayNode procedure = context.PeekAnb();
				context.GetBindingTable().Append(context.GetBindingTable().Peek());
				ArrayNode procedureCopy = (ArrayNode)procedure.CloneMessage();
				procedureCopy.Disable();
				context.GetValueStackView().Pop();
				((ObjectArrayList)context.GetValueStackView()).Append(filter);
				((ObjectArrayList)context.GetValueStackView()).Append(procedureCopy);
				return false;
			}
			ProtocolMessage.SendError(context, new NameOnlyHandler());
		}
		using (Region region = new Region(context.GetCurrentScope().GetCurrentPath().GetPath()))
		{
			if (region.IsVisible(_region.GetBounds()))
			{
				_visible = true;
			}
			else
			{
				_visible = false;
			}
		}
		context.GetBindingTable().Pop();
		((ObjectArrayList)context.GetValueStackView()).Append(new SerializableFlag(_visible));
		return false;
	}
}
