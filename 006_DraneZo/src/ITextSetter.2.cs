/*
 * Single-method contract for setting a text string.
 */
#pragma warning disable CS1591
internal interface ITextSetter
{
	void SetText(string text);
}
#pragma warning restore CS1591
