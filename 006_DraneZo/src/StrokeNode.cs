/// <summary>
/// A style value whose text is one fixed string; setting CSSText calls ThrowHelper.ThrowError15.
/// </summary>
internal sealed class StrokeNode : CssValue3
{
	public override string CSSText
	{
		get
		{
			return StringDecoder2.GetString(1580722336);
		}
		set
		{
			ThrowHelper.ThrowError15();
		}
	}
}
