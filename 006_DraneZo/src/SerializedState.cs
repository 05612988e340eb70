/*
 * Command on the value stack built around an ArrayNode. An instance without a node needs an
 * ArrayNode on top of the stack: it pops the top and appends a new instance built from
 * context.PeekAnb(). An instance holding a node appends that node.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializedState : ProviderRegistry, ICustomSerializable
{
	private ArrayNode node;

	public SerializedState()
	{
	}

	private SerializedState(ArrayNode node)
	{
		this.node = node;
	}

	/// <summary>
	/// Deserialization restores no node, so such an instance behaves like the parameterless one.
	/// </summary>
	public SerializedState(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580225928);
	}

	public override bool Process(ExecutionContext context)
	{
		if (node == null)
		{
			if (!context.HasTopOfType(typeof(ArrayNode)))
			{
				// When the top of the stack is not an ArrayNode, an error is reported and true is
				// returned.
				ProtocolMessage.SendError(context, new NameOnlyHandler());
				return true;
			}
			context.GetValueStackView().Pop();
			((ObjectArrayList)context.GetValueStackView()).Append(new SerializedState(context.PeekAnb()));
			return false;
		}
		((ObjectArrayList)context.GetValueStackView()).Append(node);
		return false;
	}
}
