/*
 * Pops values off the value stack until one implements ICustomSerializable, and returns false on
 * every path.
 */
using System;

[Serializable]
internal sealed class ErrorReportingStep : ProviderRegistry
{
	public override string GetLabel()
	{
		return "SHOWTEXT";
	}

	public override bool Process(ExecutionContext context)
	{
		ProtocolMessage message = context.GetValueStackView().PopTyped();
		while (message != null && !(message is ICustomSerializable))
		{
			message = context.GetValueStackView().PopTyped();
		}
		// If none is found, it writes to standard error and pushes "TJ" followed by the "GS"
		// resource. A SerializerState or FileSaveAction is appended back before "TJ" is pushed,
		// and any other match is dropped.
		if (message == null)
		{
			Console.Error.WriteLine("knnfg");
			context.GetValueStackView().PushString("TJ");
			((ObjectArrayList)context.GetValueStackView()).Append(context.GetBindingTable().GetResources().GetItem("GS"));
			return false;
		}
		if (message is SerializerState || message is FileSaveAction)
		{
			((ObjectArrayList)context.GetValueStackView()).Append(message);
			context.GetValueStackView().PushString("TJ");
			return false;
		}
		return false;
	}
}
