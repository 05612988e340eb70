/*
 * Implements a stack operator that builds an ImageFrame2 from operands. It checks operand types,
 * then reads a component count and a per-component flag, and picks a 0-to-1 range for each
 * component. It fetches one function, or one per component, then reads three integers and a
 * matrix. The new frame is appended after the view's call. A true result means an error was sent;
 * false means the frame was pushed.
 */
using System;

[Serializable]
internal sealed class ShadingSetter : ImageFrame2
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580236249);
	}

	public override bool Process(ExecutionContext context)
	{
		if (!context.__neda80eac4ea34327848de079(typeof(SerializableFlag), typeof(IntegerValue6)))
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			return true;
		}
		int componentCount = context.PeekSsp().GetIntValue();
		bool perComponent = context.PeekTmr().GetEnabled();
		ArrayNode range;
		// Each component adds one 0,1 pair, so 3 components give six values; a count of 2 or any
		// other count is rejected with LabelProvider12.
		switch (componentCount)
		{
			case 1:
				range = new ArrayNode(new float[]
				{
					0f,
					1f
				}, context.__neca8efd5b52613aca6521353());
				break;
			case 3:
				range = new ArrayNode(new float[]
				{
					0f,
					1f,
					0f,
					1f,
					0f,
					1f
				}, context.__neca8efd5b52613aca6521353());
				break;
			case 4:
				range = new ArrayNode(new float[]
				{
					0f,
					1f,
					0f,
					1f,
					0f,
					1f,
					0f,
					1f
				}, context.__neca8efd5b52613aca6521353());
				break;
			case 2:
			default:
				ProtocolMessage.SendError(context, new LabelProvider12());
				return true;
		}
		ProtocolMessage[] functions;
		if (perComponent)
		{
			functions = new ProtocolMessage[componentCount];
			// Filling from the last index down stores the first function fetched in slot
			// componentCount - 1, so 3 components fill slots 2, 1, 0 in that order.
			for (int i = componentCount - 1; i >= 0; i--)
			{
				functions[i] = context.__n248a847ee0631c608c3198f7();
			}
		}
		else
		{
			functions = new ProtocolMessage[1];
			functions[0] = context.__n248a847ee0631c608c3198f7();
		}
		if (!context.__neda80eac4ea34327848de079(typeof(IntegerValue6), typeof(IntegerValue6), typeof(IntegerValue6), typeof(ArrayNode)))
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			return true;
		}
		// The matrix is read first, then three integers, and the constructor receives the integers
		// in reverse order of reading: third, second, top.
		ArrayNode matrix = context.PeekAnb();
		int top = context.PeekSsp().GetIntValue();
		int second = context.PeekSsp().GetIntValue();
		int third = context.PeekSsp().GetIntValue();
		bool result;
		try
		{
			ImageFrame2 value = new ImageFrame2(false, third, second, top, matrix, functions, range, false, bdhg(context));
			context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
			((ObjectArrayList)context.GetValueStackView()).Append(value);
			result = false;
		}
		catch (ArgumentException)
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			result = true;
		}
		catch (InvalidCastException)
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			result = true;
		}
		return result;
	}
}
