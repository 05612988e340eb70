/// <summary>
/// Regular is declared last, so default(TextScript) is Subscript, not Regular.
/// </summary>
internal enum TextScript
{
	/// <summary>Subscript</summary>
	Subscript,
	/// <summary>Superscript</summary>
	Superscript,
	/// <summary>Regular baseline</summary>
	Regular
}
