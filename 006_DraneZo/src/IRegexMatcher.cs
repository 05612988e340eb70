/// <summary>
/// Parser extension that matches a context, or tries a match given a ref position and a length.
/// </summary>
internal interface IRegexMatcher:IParser2{
bool Matches(MatchContext context);
bool TryMatch(MatchContext context,ref int position,int length);}
