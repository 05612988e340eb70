/*
 * Holds four lists of resources (inputs, outputs, constants and variables), each stored and
 * returned by reference without copying. Write opens one element and writes the four lists under
 * their own names in that fixed order. Dispose only drops the four references and does nothing to
 * the items inside them.
 */
using System.Collections.Generic;

internal sealed class ListContainer : ResourceBase2
{
	private List<ResourceBase2> inputs;

	private List<ResourceBase2> outputs;

	private List<ResourceBase2> constants;

	private List<ResourceBase2> variables;

	internal List<ResourceBase2> GetInputs()
	{
		return inputs;
	}

	internal void SetInputs(List<ResourceBase2> a)
	{
		inputs = a;
	}

	internal List<ResourceBase2> GetOutputs()
	{
		return outputs;
	}

	internal void SetOutputs(List<ResourceBase2> a)
	{
		outputs = a;
	}

	internal List<ResourceBase2> GetConstants()
	{
		return constants;
	}

	internal void SetConstants(List<ResourceBase2> a)
	{
		constants = a;
	}

	internal List<ResourceBase2> GetVariables()
	{
		return variables;
	}

	internal void SetVariables(List<ResourceBase2> a)
	{
		variables = a;
	}

	internal override void Write(OutputWriter a)
	{
		a.BeginElement(StringDecoder2.DecodeString(1579595448));
		a.WriteList(inputs, StringDecoder2.DecodeString(1580717241));
		a.WriteList(outputs, StringDecoder2.DecodeString(1580565898));
		a.WriteList(constants, StringDecoder2.DecodeString(1580566002));
		a.WriteList(variables, StringDecoder2.DecodeString(1580565707));
	}

	public override void Dispose()
	{
		inputs = null;
		outputs = null;
		constants = null;
		variables = null;
	}
}
