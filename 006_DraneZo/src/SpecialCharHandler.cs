/// <summary>
/// Handles one code point of a path. '?' (63) clears the query and moves to the query state, and
/// '#' (35) does the same for the fragment. Otherwise, non-URL code points, or a '%' that fails
/// MatchClass, send a message, and the escaped code point is appended to the first path segment.
/// </summary>
internal sealed class SpecialCharHandler : CommandBase4
{
	public override void Apply(TemplateParser context, CharCursor3 token)
	{
		if (token.CurrentCodePoint() == 63)
		{
			context.GetRootToken().Query = string.Empty;
			context.SetCurrentState(CommandBase4.QueryState);
			return;
		}
		if (token.CurrentCodePoint() == 35)
		{
			context.GetRootToken().Fragment = string.Empty;
			context.SetCurrentState(CommandBase4.FragmentState);
			return;
		}
		if (!token.AtEnd() && !CharClass.IsUrlCodePoint(token.CurrentCodePoint()) && token.CurrentCodePoint() != 37)
		{
			context.Send(StringDecoder2.GetString(1580254441));
		}
		if (token.CurrentCodePoint() == 37 && !token.MatchClass(16, false, 2))
		{
			context.Send(StringDecoder2.GetString(1580254441));
		}
		if (!token.AtEnd())
		{
			context.GetRootToken().PathSegments[0].Append(UriEscaper.EscapeChar(token.CurrentCodePoint(), UriEscaper.ExtendedFilter));
		}
	}
}
