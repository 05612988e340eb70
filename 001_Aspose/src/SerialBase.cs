/// <summary>
/// Abstract base that passes its flag on to FlagOperand and keeps a FieldInfoHolder, exposed
/// through GetContext.
/// </summary>
internal abstract class SerialBase : FlagOperand
{
	private readonly FieldInfoHolder fieldInfo;

	internal SerialBase(bool c, FieldInfoHolder e)
		: base(c)
	{
		fieldInfo = e;
	}

	public FieldInfoHolder GetContext()
	{
		return fieldInfo;
	}
}
