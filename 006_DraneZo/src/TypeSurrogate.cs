/*
 * Serializable operator that, when processed, peeks an array node, pops a config table and pushes
 * the result of applying the transform to the array's floats. The default constructor fills
 * operandTypes with the table and array types, while the serialization constructor leaves it
 * unset.
 */
using System;
using System.Runtime.Serialization;

[System.Serializable]
internal sealed class TypeSurrogate : FontSubsetter4
{
	private bool initialized = false;

	public TypeSurrogate()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public TypeSurrogate(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetTypeName()
	{
		return "DraneZo.Optimization,DraneZo.Drawing.Engine,Version=2.4.0,Culture=neutral,PublicKeyToken=NULL";
	}

	private void InitializeTypes()
	{
		operandTypes = new System.Type[2]
		{
			typeof(ConfigTable),
			typeof(ArrayNode)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		// The array node is only peeked, not popped, while the table is popped before the result
		// is pushed.
		ArrayNode arrayNode = context.PeekAnb();
		ConfigTable table = context.PopTable();
		context.Push((ProtocolMessage)ApplyTransform(table, arrayNode.ToFloatArray(), context));
		return true;
	}
}
