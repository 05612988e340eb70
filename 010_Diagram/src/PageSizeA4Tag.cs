/// <summary>
/// A TextNodeBase fixed by constants: 1, a looked-up string, and 16464.
/// </summary>
internal sealed class PageSizeA4Tag : TextNodeBase
{
	public PageSizeA4Tag() : base(1, StringTable.GetString2(-231447495), 16464)
	{
	}
}
