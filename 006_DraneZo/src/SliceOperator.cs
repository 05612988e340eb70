/*
 * Slices the PayloadNode2 at the top of the execution context to the binding table's size after
 * copying the table into it, or reports a LabelProvider12 error when the table has more entries
 * than p.__naeccd41de2c455a41ee2d52d() returns.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SliceOperator : ProviderRegistry4
{
	private bool initialized;
	public SliceOperator() : base()
	{
			if (!initialized)
			{
				this.InitAllowedTypes();
				initialized = true;
			}
	}
	public SliceOperator(SerializationInfo info, StreamingContext streamingContext)
	{
	}
	public override string GetKindName( )
	{
		return  StringDecoder2.GetString((int)1580235424);
	}
	/// <summary>
	/// Declares PayloadNode2 as the only operand type this operator accepts.
	/// </summary>
	private void InitAllowedTypes()
	{
		this.allowedTypes = new Type[]
		{
			typeof(PayloadNode2)
		};
	}
	/// <summary>
	/// Returns true whether the slice is made or the error is sent.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		PayloadNode2 p = context.PeekOpn();
		if (context.GetBindingTable().GetCount() > p.__naeccd41de2c455a41ee2d52d())
		{
			ProtocolMessage.SendError(context, new LabelProvider12());
		}
		else
		{
			context.GetBindingTable().CopyTo( p);
			context.Append( p.Slice2( 0, context.GetBindingTable().GetCount()));
		}
		return true;
	}
}
