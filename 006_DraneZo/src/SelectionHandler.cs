/*
 * Operator taking one ConfigTable operand and applying its size and color changes to the current
 * scope.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SelectionHandler : StyleSynchronizer
{
	private bool initialized;

	public SelectionHandler()
	{
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	}

	public SelectionHandler(SerializationInfo info, StreamingContext streamingContext)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232028);
	}

	private void InitializeOperandTypes()
	{
		dcfl = new Type[1] { typeof(ConfigTable) };
	}

	public override bool Process(ExecutionContext context)
	{
		// A failed operand check sends an error; Process returns true either way.
		if (!context.__neda80eac4ea34327848de079(typeof(ConfigTable)))
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
		}
		else
		{
			ConfigTable table = context.__n47b0497eb5bbeb3d80c36688();
			// The surface is reset, and validated if it implements IState, only when changes were
			// applied and the surface is visible.
			if (ApplySizeAndColorChanges(context, table) && context.GetCurrentScope().GetSurface()
				.IsVisibleValue())
			{
				GraphicsElement element = context.GetCurrentScope().GetSurface();
				element.ResetWithFlag(false);
				if (element is IState state)
				{
					state.Validate(null);
				}
			}
		}
		return true;
	}
}
