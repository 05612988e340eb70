/*
 * Renders an absolute move-to segment through a decoded format string, passing a comma, the
 * segment letter and both coordinates serialized as floats as the four arguments.
 */
#nullable enable
internal sealed class PathDataFormatter2 : TypedHandler<MoveToAbsSegment>
{
    public override string Format(MoveToAbsSegment segment, TextState2 state)
    {
        var format = StringDecoder2.GetString(1580335713);
        object[] args = new object[4];
        args[0] = ',';
        args[1] = segment.PathSegTypeAsLetter;
        args[2] = SerializerRegistry.Serialize<float>(segment.XCoordinate);
        args[3] = SerializerRegistry.Serialize<float>(segment.YCoordinate);
        return string.Format(format, args);
    }
}
