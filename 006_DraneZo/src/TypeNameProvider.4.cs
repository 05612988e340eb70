/// <summary>
/// Overrides a yun member to return one fixed string from StringTable3.
/// </summary>
internal sealed class TypeNameProvider : yun
{
	public override string? __ne02a019d5ebee0bbb37be187()
	{
		return StringTable3.evnc(560270575);
	}
}
