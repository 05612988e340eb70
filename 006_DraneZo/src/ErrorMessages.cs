/// <summary>
/// Holds eleven shared error entries, codes 4001 to 4011, each pairing a numeric code with a
/// Chinese description. The descriptions cover line start, line end or both, fixed or variable
/// width, and whether hyphens are counted.
/// </summary>
internal sealed class ErrorMessages
{
	public static ErrorInfo3 Code4001 = new ErrorInfo3(4001u, "指定行首（不包含连字符）");

	public static ErrorInfo3 Code4002 = new ErrorInfo3(4002u, "指定行未（不包含连字符）");

	public static ErrorInfo3 Code4003 = new ErrorInfo3(4003u, "指定行首和行位（不包含连字符）");

	public static ErrorInfo3 Code4004 = new ErrorInfo3(4004u, "不定宽行首（不包含连字符）");

	public static ErrorInfo3 Code4005 = new ErrorInfo3(4005u, "不定宽行未（不包含连字符）");

	public static ErrorInfo3 Code4006 = new ErrorInfo3(4006u, "不定宽行首和行位（不连字符）");

	/// <summary>
	/// From this code on, the entries describe the hyphen-included cases.
	/// </summary>
	public static ErrorInfo3 Code4007 = new ErrorInfo3(4007u, "指定行首（包含连字符）");

	public static ErrorInfo3 Code4008 = new ErrorInfo3(4008u, "指定行位（包含连字符）");

	public static ErrorInfo3 Code4009 = new ErrorInfo3(4009u, "指定行首和行位（包含连字符）");

	public static ErrorInfo3 Code4010 = new ErrorInfo3(4010u, "不定宽行首（包含连字符）");

	public static ErrorInfo3 Code4011 = new ErrorInfo3(4011u, "不定宽行位（包含连字符）");
}
