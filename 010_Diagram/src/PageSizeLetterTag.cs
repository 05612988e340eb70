/// <summary>
/// A TextNodeBase fixed by constants: 1, a looked-up string, and 16585.
/// </summary>
internal sealed class PageSizeLetterTag : TextNodeBase
{
	public PageSizeLetterTag() : base(1, StringTable.GetString2(-231447556), 16585)
	{
	}
}
