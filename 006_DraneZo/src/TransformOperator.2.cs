/*
 * ThrowUnsupported reads the top stack value as a string, converts it to an integer and stores it
 * in Mode, always returning true.
 */
using System;

[global::System.Serializable]
internal sealed class TransformOperator : FontEmbedder
{
	public TransformOperator()
	{
		// On a new instance initialized is false, so this always runs.
		if (!this.initialized)
		{
			this.InitializeParameterTypes();
			this.initialized = true;
		}
	}

	public override string GetName()
	{
		return "SaveGraphicsState";
	}

	private void InitializeParameterTypes()
	{
		this.parameterTypes = new Type[]
		{
			typeof(ActionTypeBase)
		};
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		this.Mode = stack.PeekAsStringValue().AsInt32();
		return true;
	}

	private bool initialized;
}
