/// <summary>
/// Formats a relative horizontal line-to segment by filling a decoded format string with the
/// segment's letter and its serialized X.
/// </summary>
internal sealed class PathSegmentFormatter3 : TypedHandler<SvgPathSegLinetoHorizontalRel>
{
    public override string Format(SvgPathSegLinetoHorizontalRel segment, TextState2 state)
    {
        string PathSegStateName = StringDecoder2.GetString(1580699451);
        string svgBaseState =
            string.Format(PathSegStateName, segment.PathSegTypeAsLetter, SerializerRegistry.Serialize<float>(segment.X));
        return svgBaseState;
    }
}
