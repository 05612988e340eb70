/// <summary>
/// Reports the held boolean's text form, True or False, as its type name.
/// </summary>
internal sealed class BooleanFormatter : ValueHolder<bool>
{
	public override string GetTypeName()
	{
		return GetValue().ToString();
	}
}
