/// <summary>
/// Collects the input bytes consumed during matching into an ASCII string. Reset clears the text
/// and starts a fresh builder, and each Advance appends the byte at the given input index before
/// the base advances. NotifyHost then copies the built text into the tag before the base notifies.
/// Reset must run before any Advance, because the builder starts out null.
/// </summary>
internal sealed class AsciiTagReader : GuardedDecoder
{
	private string tag;
	private System.Text.StringBuilder _strBuilderInternal = null;
	
	public AsciiTagReader(ParseOptions source, GuardedDecoder parent) : base(source, parent)
	{
		Prefixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905194657)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191924)), System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905191932))};
		Suffixes = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182368))};
		SetChildren(new SearchNode[0]);
	}
	
	public string GetText()
	{
		return tag;
	}
	
	public void  SetText(string value)
	{
		tag = value;
	}
	
	public override void  Reset()
	{
		tag = null;
		_strBuilderInternal = new System.Text.StringBuilder();
		base.Reset();
	}
	
	protected override void  Advance(int value)
	{
		// Each byte becomes one character, and ASCII decoding turns bytes above 127 into '?'.
		_strBuilderInternal.Append(System.Text.Encoding.ASCII.GetString(new byte[]{Input[value]}));
		base.Advance(value);
	}
	
	public override void  OnAttach(object value)
	{
		base.OnAttach(value);
	}
	
	protected override void  NotifyHost()
	{
		tag = _strBuilderInternal.ToString();
		base.NotifyHost();
	}
}
