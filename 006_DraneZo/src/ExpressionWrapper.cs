/// <summary>
/// Parse exception that carries a TokenKind5 value. Its ToString joins looked-up strings with the
/// position from GetPosition and that value.
/// </summary>
internal class ExpressionWrapper : ParseException
{
	public TokenKind5 Inner;
	public ExpressionWrapper(TokenKind5 value, IBufferCursor xmlVersion) : base(xmlVersion)
	{
		Inner = value;
	}
	public override string ToString()
	{
		return StringTable5.Lookup(-844754748) + GetPosition() + StringTable5.Lookup(-844754906) + Inner + StringTable5.Lookup(-844758521);
	}
}
