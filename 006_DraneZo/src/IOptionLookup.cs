/// <summary>
/// Looks up an IPageRenderer2 by a string argument named editText.
/// </summary>
internal interface IOptionLookup
{
	IPageRenderer2 FindOption(string editText);
}
