/// <summary>
/// A built-in operation that takes a numeric value from the execution context and floors it. It
/// pushes the result back as an int when the context's check against IntegerValue6 passes, and as a
/// double otherwise.
/// </summary>
[System.Serializable]
internal sealed class BuiltinTypeTen : BuiltinObjectList
{
	public BuiltinTypeTen()
	{
		bool flag = !this.initialized;
		if (flag)
		{
			this.Initialize();
			this.initialized = true;
		}
	}

	public BuiltinTypeTen(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetTypeName()
	{
		return StringDecoder2.GetString(1580223626);
	}

	private void Initialize()
	{
		// The argument type list holds one entry, NumericValue3.
		this.dcfl = new System.Type[]
		{
			typeof(NumericValue3)
		};
	}

	public override bool Process(ExecutionContext context)
	{
		NumericValue3 number = context.PeekDnh();
		double value = System.Math.Floor(number.ToDouble());
		if (context.__neda80eac4ea34327848de079(typeof(IntegerValue6)))
		{
			// The value is already floored, so the cast cannot round it further; for example, -2.5
			// floors to -3.0 and is pushed as -3.
			context.__n72e6ed4ee229fc2652542484((int)value);
		}
		else
		{
			context.__n72e6ed4ee229fc2652542484(value);
		}
		return true;
	}

	private bool initialized = false;
}
