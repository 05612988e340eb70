internal sealed partial class SpecialValue : SpecialValueBase
{
	/// <summary>
	/// Two predefined values, each built from a fixed key name and shared process-wide.
	/// </summary>
	public static readonly SpecialValue Primary = new SpecialValue(new KeyName(StringTable2.GetString2(2121763365)));
	
	public static readonly SpecialValue Secondary = new SpecialValue(new KeyName(StringTable2.GetString2(2121763351)));
}
