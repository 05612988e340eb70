/// <summary>
/// Formats a close-path segment as its path-command letter, ignoring the text state.
/// </summary>
internal sealed class PathSegmentFormatter : TypedHandler<ClosePathSegment>
{
	public override string Format(ClosePathSegment value, TextState2 state)
	{
		return value.PathSegTypeAsLetter;
	}
}
