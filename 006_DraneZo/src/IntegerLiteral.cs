/// <summary>
/// Literal holding one int. Accept puts it on the stack top and returns 1, and ToString joins a
/// fixed name, separator text and the value.
/// </summary>
internal sealed class IntegerLiteral : Descriptor3
{
	public IntegerLiteral(int value)
	{
		this.value = value;
	}

	public override string __n5f32284c5334f5431cace026()
	{
		return StringDecoder2.GetString(1580244406);
	}

	public override int Accept(ValueStack2 stack)
	{
		stack.SetTop(this.value);
		return 1;
	}

	public override string ToString()
	{
		return this.__n5f32284c5334f5431cace026() + StringDecoder2.GetString(1580706615) + this.value.ToString();
	}

	private readonly int value;
}
