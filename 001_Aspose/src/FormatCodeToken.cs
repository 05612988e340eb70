/// <summary>
/// An operand holding a one-byte code, with seven shared instances. Its kind is always Format, its
/// value is the code decoded by AlignmentCode, and copying and comparison take or check the code
/// through GetTypeCode.
/// </summary>
internal sealed class FormatCodeToken : Operand2
{
	internal byte code;

	internal static FormatCodeToken Short = new FormatCodeToken(7);

	internal static FormatCodeToken Medium = new FormatCodeToken(15);

	internal static FormatCodeToken Long = new FormatCodeToken(23);

	internal static FormatCodeToken Extended = new FormatCodeToken(36);

	internal static FormatCodeToken Default = new FormatCodeToken(0);

	internal static FormatCodeToken Custom = new FormatCodeToken(42);

	internal static FormatCodeToken Full = new FormatCodeToken(29);

	internal FormatCodeToken(byte code)
	{
		this.code = code;
	}
	/// <summary>
	/// Any unrecognized code, such as 50, maps to Custom, so the returned token carries 42 rather
	/// than the input byte.
	/// </summary>
	internal static FormatCodeToken FromCode(byte code)
	{
		switch (code)
		{
		case 0:
			return Default;
		case 7:
			return Short;
		case 15:
			return Medium;
		case 23:
			return Long;
		case 29:
			return Full;
		case 36:
			return Extended;
		case 42:
			return Custom;
		default:
			return Custom;
		}
	}
	internal override object GetValue(bool asText)
	{
		return AlignmentCode.Decode(code);
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal override ValueKind7 GetKind()
	{
		return ValueKind7.Format;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal override byte GetTypeCode()
	{
		return code;
	}
	/// <summary>
	/// Takes the code from other.GetTypeCode, which for this type is the stored byte.
	/// </summary>
	internal override void CopyFrom(Operand2 other)
	{
		base.CopyFrom(other);
		code = other.GetTypeCode();
	}
	internal override bool IsSameAs(Operand2 other)
	{
		if (base.IsSameAs(other))
		{
			return code == other.GetTypeCode();
		}
		return false;
	}
}
