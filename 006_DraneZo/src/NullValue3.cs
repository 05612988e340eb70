/// <summary>
/// Script value whose GetValue returns null, shared through the static Instance.
/// </summary>
internal sealed class NullValue3 : ScriptValue2
{
	internal static readonly ScriptValue2 Instance = new NullValue3();

	public override object GetValue()
	{
		return null;
	}
}
