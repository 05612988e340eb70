/// <summary>
/// Serializable command node holding one string value, written by SerializeValue and read back by
/// the serialization constructor under the same looked-up key. Accept pushes the node itself onto
/// the evaluation stack. Equality ignores the value: any two NamedValueNode instances are equal and
/// share a hash taken from their type, and Clone returns a new node with an empty value. ToString
/// and Describe wrap the label and value in looked-up text.
/// </summary>
[System.Serializable]
internal sealed class NamedValueNode : CommandBase
{
	private string value = string.Empty;

	public NamedValueNode() : base(StringTable5.Lookup(-844942933), true)
	{
	}

	public NamedValueNode(string value) : base(StringTable5.Lookup(-844942933), true)
	{
		this.value = value;
	}

	public NamedValueNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(StringTable5.Lookup(-844942933), true)
	{
		value = (string)info.GetValue(StringTable5.Lookup(-845022897), typeof(string));
	}

	public void SerializeValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		info.AddValue(StringTable5.Lookup(-845022897), value, typeof(string));
	}

	public override bool Accept(EvalStack stack)
	{
		stack.Push(this);
		return true;
	}

	public override string Kind
	{
		get { return StringTable5.Lookup(-845022894); }
	}

	public override int GetHashCode()
	{
		return GetType().GetHashCode();
	}

	public override bool Equals(object obj)
	{
		return obj is NamedValueNode;
	}

	public override object Clone()
	{
		return new NamedValueNode();
	}

	public override string Describe()
	{
		return ToString();
	}

	public override string ToString()
	{
		string[] parts = new string[5];
		parts[0] = StringTable5.Lookup(-844955915);
		parts[1] = Label;
		parts[2] = StringTable5.Lookup(-845016053);
		parts[3] = value;
		parts[4] = StringTable5.Lookup(-844955915);
		return string.Concat(parts);
	}
}
