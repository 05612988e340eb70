/// <summary>
/// Passes an int, widened to long, on to the inherited gej.
/// </summary>
internal sealed class IntegerEmitter : NumericBase
{
	public void EmitLong(int value)
	{
		this.gej((long)value);
	}
}
