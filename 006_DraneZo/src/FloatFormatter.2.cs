/// <summary>
/// Formats a float with CultureHolder2's culture and ignores the provider argument.
/// </summary>
internal sealed class FloatFormatter : TypedSerializerBase<float>
{
	public override string __nd8419cefb82214596d461213(float value, FormatProvider provider)
	{
		return value.ToString(CultureHolder2.evro);
	}
}
